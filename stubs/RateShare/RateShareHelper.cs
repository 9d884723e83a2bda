// Stand-in for the phone's rating dialog, share sheet and store page: logs what it is asked and reports a share as done.
using System;
using UnityEngine;

public static class RateShareHelper
{
    public static string iOSAppId;
    public static event Action<bool, object> onShareCompleted;
    static Texture2D defaultShareTexture;

    public static bool Rated
    {
        get { return PlayerPrefs.GetInt("RateShareHelper.Rated") == 1; }
        private set { PlayerPrefs.SetInt("RateShareHelper.Rated", value ? 1 : 0); }
    }

    public static bool IsDefaultShareImageExists
    {
        get { return defaultShareTexture != null; }
    }

    public static void TryShowRateAlert(string message)
    {
        Debug.Log("Rate alert: " + message);
    }

    public static void OpenRatePage()
    {
        Debug.Log("Store page opened for app " + iOSAppId);
        Rated = true;
    }

    public static void ShareScreenshot(string text)
    {
        Debug.Log("Share: " + text);
        if (onShareCompleted != null)
        {
            onShareCompleted(true, null);
        }
    }

    public static void SetDefaultShareTexture(Texture2D texture)
    {
        defaultShareTexture = texture;
    }
}
