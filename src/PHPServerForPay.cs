/// <summary>The pay server's maintenance lock: while true no save slot opens.</summary>
public static class PHPServerForPay
{
    public static bool isLockGame = false;
}
