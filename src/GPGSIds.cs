/// <summary>
/// Holds compile-time string constants that name three leaderboards: total kills, total victories
/// and best victory time.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_total_kills =               "LEADERBOARD_TOTAL_KILLS_ID";
    public const string leaderboard_total_victories =           "LEADERBOARD_TOTAL_VICTORIES_ID";
    public const string leaderboard_best_victory_time =         "LEADERBOARD_BEST_VICTORY_TIME_ID";
}
