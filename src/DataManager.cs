/*
 * Reads and writes each counter straight through PlayerPrefs on every access, with 0 as the
 * default for a missing key.
 */
using UnityEngine;

/// <summary>
/// Saved counters of the app itself, in PlayerPrefs. A long is kept as its text.
/// </summary>
public static class DataManager
{
    public static bool NotificationInitializedFirstTime
    {
        get => PlayerPrefs.GetInt("NotificationInitializedFirstTime", 0) == 1;
        set => PlayerPrefs.SetInt("NotificationInitializedFirstTime", value ? 1 : 0);
    }

    public static long FirstOpenedDateAsMilliseconds
    {
        // Stored as text because PlayerPrefs has no long type; saved text that is not a number
        // makes long.Parse throw FormatException.
        get => long.Parse(PlayerPrefs.GetString("FirstOpenedDateAsMilliseconds", "0"));
        set => PlayerPrefs.SetString("FirstOpenedDateAsMilliseconds", value.ToString());
    }

    public static int TotalPlayCount { get => PlayerPrefs.GetInt("TotalPlayCount", 0); set => PlayerPrefs.SetInt("TotalPlayCount", value); }
    public static int TotalStartStrongerCount { get => PlayerPrefs.GetInt("TotalStartStrongerCount", 0); set => PlayerPrefs.SetInt("TotalStartStrongerCount", value); }
    /// <summary>
    /// An increment such as InterstitialAdCount++ becomes one PlayerPrefs read followed by one
    /// write.
    /// </summary>
    public static int InterstitialAdCount { get => PlayerPrefs.GetInt("InterstitialAdCount", 0); set => PlayerPrefs.SetInt("InterstitialAdCount", value); }
    public static int RewardedAdCount { get => PlayerPrefs.GetInt("RewardedAdCount", 0); set => PlayerPrefs.SetInt("RewardedAdCount", value); }
}
