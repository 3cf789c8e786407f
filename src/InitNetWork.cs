using UnityEngine;

public class InitNetWork : MonoBehaviour
{
    public static int[] curTime = new int[3];
    public static int[] preTime = new int[3];
    public static float NetWorkTime;
    public static float GameTime;
    public static int GetTimes;
    public static int GetDay;
    public static string SaveTime = "SaveTime";
    public static string SaveGetDay = "SaveGetDay";
    public static string GetGoldTimes = "GetGoldTimes";
    public static bool islinkok;
    public static bool NoNetWork;
    public static bool isShowGift;
    public static bool isMainGiftOk;
}
