/*
 * Wraps PlayerPrefs for string, int and bool settings. Bools are stored as int 1 or 0. On reading,
 * any stored int other than 1 counts as false, so a key set to 2 reads as false.
 */
using UnityEngine;

/// <summary>
/// 玩家设置的读写， 存储在 PlayerPrefs 中
/// </summary>
public class PlayerSettingRW
{
    public static string GetPlayerString(string key)
    {
        return PlayerPrefs.GetString(key, "");
    }

    public static int GetPlayerIntValue(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static bool GetPlayerBoolValue(string key, bool defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    public static void SetPlayerValue(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static void SetPlayerValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void SetPlayerValue(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
