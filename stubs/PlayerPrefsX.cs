// Stand-in for PlayerPrefsX, this project's copy of the community array-prefs helper (outside code):
// int arrays kept on PlayerPrefs as comma-separated strings.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
    public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
    public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
    public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
    public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
    public static bool SetIntArray(string key, int[] values)
    {
        PlayerPrefs.SetString(key, string.Join(",", values));
        return true;
    }
    public static int[] GetIntArray(string key)
    {
        string s = PlayerPrefs.GetString(key);
        return s.Length == 0 ? new int[0] : s.Split(',').Select(int.Parse).ToArray();
    }
}
