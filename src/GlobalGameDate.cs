using UnityEngine;

/// <summary>
/// The wallet, the items and the score ("Date" means data). Each value has one field; its second name
/// forwards to it. The bare keys hold the live wallet; a slot save also writes the slot's own copy.
/// </summary>
public static class GlobalGameDate
{
    public static int H = 0;
    public static int I = 0;
    public static int J = 0;
    public static int K = 0;
    public static int Q = 0;
    public static int R = 0;
    public static int L = 0;
    public static int N = 0;
    public static int TQ = 0;
    public static int RH = 0;
    public static int RRH = 0;
    public static int BossId = 0;
    public static int CrystalCount = 0;

    public static string G = "GameN";
    public static string T = "GameTQ";
    public static string name_Boss = "BossId";
    public static string GoldIndex = "Diamond";
    public static string GoldGoodIndex1 = "Stone";
    public static string GoldGoodIndex2 = "Fire";
    public static string FiveGoodIndex5 = "IceDisk";
    public static string FiveGoodIndex6 = "FireDisk";
    public static string GoldEXP = "Gold";
    static string BuyIndex = "HeavyArmor";
    static string ScoreIndex = "Score";
    static string ScoreUsedIndex = "ScoreUsed";

    public static int DiamondCount { get { return H; } set { H = value; } }
    public static int GoldCount { get { return I; } set { I = value; } }
    public static int StoneCount { get { return J; } set { J = value; } }
    public static int FireCount { get { return K; } set { K = value; } }
    public static int IceDiskCount { get { return Q; } set { Q = value; } }
    public static int FireDiskCount { get { return R; } set { R = value; } }
    public static int isBuy { get { return L; } set { L = value; } }

    public static int GetH()
    {
        return H;
    }

    public static int GetTotalDiamondCount()
    {
        return GetH();
    }

    static string[] Keys()
    {
        return new string[] { GoldIndex, GoldEXP, GoldGoodIndex1, GoldGoodIndex2, FiveGoodIndex5, FiveGoodIndex6, BuyIndex, ScoreIndex, ScoreUsedIndex };
    }

    static int[] Values()
    {
        return new int[] { H, I, J, K, Q, R, L, RH, RRH };
    }

    public static void SaveGameDate(string s)
    {
        string[] keys = Keys();
        int[] values = Values();
        for (int i = 0; i < keys.Length; i++)
        {
            PlayerPrefsX.SetInt(keys[i], values[i]);
            if (s != "")
            {
                PlayerPrefsX.SetInt(s + keys[i], values[i]);
            }
        }
        PlayerPrefsX.SetInt(G, N);
    }

    /// <summary>Reads the live wallet from the bare keys; a missing key keeps the value.</summary>
    public static void ReadGameDate(string s)
    {
        string[] keys = Keys();
        int[] values = Values();
        for (int i = 0; i < keys.Length; i++)
        {
            if (PlayerPrefsX.HasKey(keys[i]))
            {
                values[i] = PlayerPrefsX.GetInt(keys[i]);
            }
        }
        H = values[0]; I = values[1]; J = values[2]; K = values[3]; Q = values[4]; R = values[5];
        L = values[6]; RH = values[7]; RRH = values[8];
    }

    public static void U(string s)
    {
        ReadGameDate(s);
    }

    public static void SendPoint(string s)
    {
        ReadGameDate(s);
    }

    public static void Y(string s)
    {
        SaveGameDate(s);
    }

    public static void SaveThePlayerPrefs(string s)
    {
        SaveGameDate(s);
    }

    /// <summary>The slot's crystals, 0 if the slot has none saved.</summary>
    public static int X(string s)
    {
        return PlayerPrefsX.HasKey(s + GoldIndex) ? PlayerPrefsX.GetInt(s + GoldIndex) : 0;
    }

    /// <summary>Each menu frame: the game clock runs on from the last network time.</summary>
    public static void DateLogic()
    {
        InitNetWork.GameTime += Time.deltaTime;
    }
}
