// Stand-in for the attribution (app tracking) service: each call prints the event it would send.
using UnityEngine;

public static class AppTrackingAnalyticUtility
{
    public static bool IsAppTrackingInitializedFirstTime
    {
        get => PlayerPrefs.GetInt("IsAppTrackingInitializedFirstTime", 0) == 1;
        set => PlayerPrefs.SetInt("IsAppTrackingInitializedFirstTime", value ? 1 : 0);
    }

    public static void AppSessionEvent() { Debug.Log("Tracking: app session"); }
    public static void AppTimeEvent(int minutes) { Debug.Log("Tracking: app time " + minutes); }
    public static void ActiveDayEvent(int days) { Debug.Log("Tracking: active day " + days); }
    public static void TotalPlayCountEvent(int count) { Debug.Log("Tracking: total play count " + count); }
    public static void InterstitialAdCountEvent(int count) { Debug.Log("Tracking: interstitial ad count " + count); }
    public static void RewardedAdCountEvent(int count) { Debug.Log("Tracking: rewarded ad count " + count); }
    public static void SharePlatformEvent() { Debug.Log("Tracking: share"); }
}
