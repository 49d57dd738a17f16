/*
 * Static wrappers over Unity's Social API. Each Send method reports one int score to its GPGSIds
 * leaderboard, with a callback that ignores success, and ShowLeaderboard opens the platform's
 * leaderboard UI.
 */
using UnityEngine;

/// <summary>
/// Reports scores to the leaderboards named in GPGSIds and shows them.
/// </summary>
public static class SocialPlatformUtilities
{
    public static void SendTotalKills(int totalKills)
    {
        Social.ReportScore(totalKills, GPGSIds.leaderboard_total_kills, success => { });
    }

    public static void SendTotalVictories(int totalVictories)
    {
        Social.ReportScore(totalVictories, GPGSIds.leaderboard_total_victories, success => { });
    }

    public static void SendBestVictoryTime(int bestVictoryTime)
    {
        Social.ReportScore(bestVictoryTime, GPGSIds.leaderboard_best_victory_time, success => { });
    }

    public static void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
}
