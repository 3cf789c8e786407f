using System;
using UnityEngine;

/// <summary>
/// The date and time for the daily login and tasks, on "AdsManager".
/// Start takes the date and the seconds since midnight from this machine's clock, and loads the
/// last claim (preTime, GetDay, GetTimes). GameTime runs on from there (GlobalGameDate.DateLogic).
/// </summary>
public class InitNetWork : MonoBehaviour
{
    /// <summary>Year, month, day.</summary>
    public static int[] curTime = new int[3];
    public static int[] preTime = new int[3];
    /// <summary>Seconds since midnight at the sync.</summary>
    public static float NetWorkTime;
    /// <summary>Seconds since the sync.</summary>
    public static float GameTime;
    /// <summary>The login streak and the day of month of the last claim.</summary>
    public static int GetTimes;
    public static int GetDay;
    public static string SaveTime = "SaveTime";
    public static string SaveGetDay = "SaveGetDay";
    public static string GetGoldTimes = "GetGoldTimes";
    public static bool islinkok;
    public static bool NoNetWork;
    public static bool isShowGift;
    public static bool isMainGiftOk;

    void Start()
    {
        if (PlayerPrefsX.HasKey(SaveTime))
        {
            preTime = PlayerPrefsX.GetIntArray(SaveTime);
        }
        if (PlayerPrefsX.HasKey(SaveGetDay))
        {
            GetDay = PlayerPrefsX.GetInt(SaveGetDay);
        }
        if (PlayerPrefsX.HasKey(GetGoldTimes))
        {
            GetTimes = PlayerPrefsX.GetInt(GetGoldTimes);
        }
        DateTime now = DateTime.Now;
        curTime = new int[] { now.Year, now.Month, now.Day };
        NetWorkTime = (float)now.TimeOfDay.TotalSeconds;
        GameTime = 0;
        islinkok = true;
    }
}
