/*
 * Keeps the ad unit ids and counts the ads shown. Each interstitial records its show time and
 * increments the saved interstitial count; each rewarded ad increments its own count. Both report
 * the new total to analytics.
 */
using DalraVo.TransportLayer;
using UnityEngine;

/// <summary>
/// The ad units the game uses, and the bookkeeping of every ad shown.
/// </summary>
public static class AdUtilities
{
    public enum RewardedAd
    {
        StartStronger
    }

    public static string RewardedAdUnitId;
    public static string InterstitalAdUnitId;
    /// <summary>
    /// Not saved, so it starts at zero on each run of the app.
    /// </summary>
    public static float LastAdShowTime;

    public static bool HasRewardedVideo()
    {
        return TransportLayer.AdManager.IsRewardedVideoReady(RewardedAdUnitId);
    }

    public static void HandleInterstitialAdShow(string adUnitId, string from, AdResult result)
    {
        // Time.time counts seconds since the app started, matching LastAdShowTime's per-run
        // lifetime.
        LastAdShowTime = Time.time;
        DataManager.InterstitialAdCount++;
        AppTrackingAnalyticUtility.InterstitialAdCountEvent(DataManager.InterstitialAdCount);
    }

    public static void HandleRewardedAdShow(string adUnitId, string from, AdResult result)
    {
        DataManager.RewardedAdCount++;
        AppTrackingAnalyticUtility.RewardedAdCountEvent(DataManager.RewardedAdCount);
    }
}
