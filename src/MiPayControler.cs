using UnityEngine;

/// <summary>
/// The platform services, on "AdsManager": payments (MiPay), the saved music switch, analytics, ads and
/// the store's pages, the leaderboard and sign-in, through Billing, Ads, Analytics and Leaderboard;
/// the leaderboard answers on "GameUI".
/// </summary>
public class MiPayControler : MonoBehaviour
{
    /// <summary>Prices by pay panel (placeholders): 0 small gift, 1..6 charge packs, 5 gift, 6 fail shop.</summary>
    public static int[] payPrece = new int[] { 2, 2, 4, 6, 10, 20, 30 };
    /// <summary>1 once a payment has gone through in this run.</summary>
    public static int IsPayOK = 0;

    private static string MusicOnName = "MMMusicOn";
    /// <summary>Charge pack pay codes and the crystals each adds (placeholder amounts).</summary>
    private static string[] ChargeCode = new string[] { "YOUR_PAY_CODE_03", "YOUR_PAY_CODE_04", "YOUR_PAY_CODE_05", "YOUR_PAY_CODE_06", "YOUR_PAY_CODE_07", "YOUR_PAY_CODE_08" };
    private static int[] ChargeCrystals = new int[] { 20, 50, 100, 200, 500, 1000 };
    /// <summary>-1 until a score is sent.</summary>
    private static int CurRank = -1;

    /// <summary>request: pay code, price, count.</summary>
    public void MiPay(string[] request)
    {
        OnPayResult(request[0], Billing.Pay(request[0], request[1], request[2]));
    }

    /// <summary>The billing answer: a fail-shop continue becomes -1 unpaid or 2 paid; a charge pack adds
    /// its crystals.</summary>
    private void OnPayResult(string code, bool paid)
    {
        if (!paid)
        {
            if (GameFailShop.IsBuyGameFail == 1)
            {
                GameFailShop.IsBuyGameFail = -1;
            }
            return;
        }
        IsPayOK = 1;
        if (GameFailShop.IsBuyGameFail == 1)
        {
            GameFailShop.IsBuyGameFail = 2;
        }
        int index = System.Array.IndexOf(ChargeCode, code);
        if (index >= 0)
        {
            GlobalGameDate.DiamondCount += ChargeCrystals[index];
            GlobalGameDate.SaveGameDate("");
        }
    }

    /// <summary>The saved music switch, on when never saved.</summary>
    public static bool GetMMMusicOn()
    {
        return !PlayerPrefs.HasKey(MusicOnName) || PlayerPrefs.GetInt(MusicOnName) == 1;
    }

    /// <summary>item: name, count, price.</summary>
    public static void UMBuy(string[] item)
    {
        Analytics.Event("buy", item[0], item[1], item[2]);
    }

    public static void UMUse(string[] item)
    {
        Analytics.Event("use", item[0], item[1], item[2]);
    }

    public static void ShowGameGFFullAds()
    {
        Ads.Show("full-screen ad");
    }

    public static void ShowGameGFButtonAds()
    {
        Ads.Show("button ad");
    }

    public static void MMAboutGame()
    {
        Ads.Show("about the game");
    }

    public static void MMMoreGame()
    {
        Ads.Show("more games");
    }

    public static int GetCurRank()
    {
        return CurRank;
    }

    public static int GetScore1()
    {
        return Leaderboard.ScoreOfRank(1);
    }

    public static int GetScore5()
    {
        return Leaderboard.ScoreOfRank(5);
    }

    public static int GetScore10()
    {
        return Leaderboard.ScoreOfRank(10);
    }

    public static int GetScore300()
    {
        return Leaderboard.ScoreOfRank(300);
    }

    public static string GetSaveName()
    {
        return Leaderboard.PlayerName;
    }

    /// <summary>Uploads the score; the answer is finishUpdate on "GameUI".</summary>
    public static void ScoreUpdate(string score)
    {
        CurRank = Leaderboard.SendScore(int.Parse(score));
    }

    /// <summary>The platform's board; IsCloseScore answers when it closes.</summary>
    public static void ShowGameScore()
    {
        Leaderboard.ShowBoard();
    }

    /// <summary>Sign-in, then the score goes up through finishInputName.</summary>
    public static void ShowGameScoreUp(string score)
    {
        Leaderboard.SignIn();
    }

    public static void ShowGameInputPhone()
    {
        Leaderboard.SignIn();
    }

    public static void ShowShare(string text)
    {
        Leaderboard.Share(text);
    }

    /// <summary>The privileged pack, a purchase: finishPri answers "1" only when paid.</summary>
    public static void ShowGamePrivileged()
    {
        Leaderboard.Privileged();
    }
}
