using UnityEngine;

public class MiPayControler : MonoBehaviour
{
    public static int[] payPrece = new int[7];
    public static int IsPayOK = 0;

    public void MiPay(string[] request)
    {
    }

    public static bool GetMMMusicOn()
    {
        return true;
    }

    public static void UMBuy(string[] item)
    {
    }

    public static void UMUse(string[] item)
    {
    }

    public static void ShowGameGFFullAds()
    {
    }

    public static void ShowGameGFButtonAds()
    {
    }

    public static void MMAboutGame()
    {
    }

    public static void MMMoreGame()
    {
    }

    public static int GetCurRank()
    {
        return -1;
    }

    public static int GetScore1()
    {
        return 0;
    }

    public static int GetScore5()
    {
        return 0;
    }

    public static int GetScore10()
    {
        return 0;
    }

    public static int GetScore300()
    {
        return 0;
    }

    public static string GetSaveName()
    {
        return "";
    }

    public static void ScoreUpdate(string score)
    {
    }

    public static void ShowGameScore()
    {
    }

    public static void ShowGameScoreUp(string score)
    {
    }

    public static void ShowGameInputPhone()
    {
    }

    public static void ShowShare(string text)
    {
    }

    public static void ShowGamePrivileged()
    {
    }
}
