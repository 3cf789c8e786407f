using UnityEngine;

/// <summary>
/// The wallet, the items and the score ("Date" means data). The bare keys hold the live wallet; a slot
/// save also writes the slot's own copy.
/// </summary>
public static class GlobalGameDate
{
    public static int DiamondCount = 0;
    public static int GoldCount = 0;
    public static int StoneCount = 0;
    public static int FireCount = 0;
    public static int IceDiskCount = 0;
    public static int FireDiskCount = 0;
    public static int L = 0;
    public static int N = 0;
    public static int TQ = 0;
    public static int ScoreCount = 0;
    public static int ScoreUsedCount = 0;
    public static int BossId = 0;
    public static int CrystalCount = 0;

    public static string G = "GameN";
    public static string T = "GameTQ";
    public static string name_Boss = "BossId";
    public static string DiamondIndex = "Diamond";
    public static string StoneIndex = "Stone";
    public static string FireIndex = "Fire";
    public static string IceDiskIndex = "IceDisk";
    public static string FireDiskIndex = "FireDisk";
    public static string GoldIndex = "Gold";
    static string BuyIndex = "HeavyArmor";
    static string ScoreIndex = "Score";
    static string ScoreUsedIndex = "ScoreUsed";

    public static int isBuy { get { return L; } set { L = value; } }

    public static int GetTotalDiamondCount()
    {
        return DiamondCount;
    }

    static string[] Keys()
    {
        return new string[] { DiamondIndex, GoldIndex, StoneIndex, FireIndex, IceDiskIndex, FireDiskIndex, BuyIndex, ScoreIndex, ScoreUsedIndex };
    }

    static int[] Values()
    {
        return new int[] { DiamondCount, GoldCount, StoneCount, FireCount, IceDiskCount, FireDiskCount, L, ScoreCount, ScoreUsedCount };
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
        DiamondCount = values[0]; GoldCount = values[1]; StoneCount = values[2]; FireCount = values[3];
        IceDiskCount = values[4]; FireDiskCount = values[5]; L = values[6]; ScoreCount = values[7]; ScoreUsedCount = values[8];
    }

    /// <summary>The slot's crystals, 0 if the slot has none saved.</summary>
    public static int GetRecordDiamondCount(string s)
    {
        return PlayerPrefsX.HasKey(s + DiamondIndex) ? PlayerPrefsX.GetInt(s + DiamondIndex) : 0;
    }

    /// <summary>Each menu frame: the game clock runs on from the last network time.</summary>
    public static void DateLogic()
    {
        InitNetWork.GameTime += Time.deltaTime;
    }
}
