/*
 * Holds match statistics. The four Last fields are plain statics that describe the latest match
 * only and are lost when the app exits. Every other property reads or writes PlayerPrefs, under a
 * key equal to its own name, on each access. Nothing is cached, so an update such as
 * TotalVictories++ is a read followed by a write.
 */
using UnityEngine;

/// <summary>
/// Saved totals and bests in PlayerPrefs; the Last values describe the last match only.
/// </summary>
public static class ScoreManager
{
    /// <summary>
    /// Set to 0 by PlayerCharacter.Initialize at the start of each match, as is LastPowerUpCount.
    /// </summary>
    public static int LastKill;
    /// <summary>
    /// Written by PlayerCharacter.EndMatch: the player count at elimination, or 1 for the winner.
    /// ResultScreen shows it as #N.
    /// </summary>
    public static int LastRank;
    /// <summary>
    /// Seconds from Initialize to EndMatch; ResultScreen rounds it to whole seconds.
    /// </summary>
    public static float LastSurviveTime;
    /// <summary>
    /// Raised by GetAllPowerUps, by count for each PowerUpType value.
    /// </summary>
    public static int LastPowerUpCount;

    /// <summary>
    /// Kept as a float through GetFloat and SetFloat, unlike the int counters below.
    /// </summary>
    public static float TotalPlayTime { get => PlayerPrefs.GetFloat("TotalPlayTime", 0); set => PlayerPrefs.SetFloat("TotalPlayTime", value); }
    public static int TotalVictories { get => PlayerPrefs.GetInt("TotalVictories", 0); set => PlayerPrefs.SetInt("TotalVictories", value); }
    public static int TotalVictoriesOnSnow { get => PlayerPrefs.GetInt("TotalVictoriesOnSnow", 0); set => PlayerPrefs.SetInt("TotalVictoriesOnSnow", value); }
    public static int TotalKillCount { get => PlayerPrefs.GetInt("TotalKillCount", 0); set => PlayerPrefs.SetInt("TotalKillCount", value); }
    public static int TotalEventKillCount { get => PlayerPrefs.GetInt("TotalEventKillCount", 0); set => PlayerPrefs.SetInt("TotalEventKillCount", value); }
    public static int BestKill { get => PlayerPrefs.GetInt("BestKill", 0); set => PlayerPrefs.SetInt("BestKill", value); }
    /// <summary>
    /// Reads 999 while unset, not 0 as the counters do.
    /// </summary>
    public static int BestRank { get => PlayerPrefs.GetInt("BestRank", 999); set => PlayerPrefs.SetInt("BestRank", value); }
    /// <summary>
    /// A float like TotalPlayTime, reading 9999 while unset.
    /// </summary>
    public static float BestVictoryTime { get => PlayerPrefs.GetFloat("BestVictoryTime", 9999); set => PlayerPrefs.SetFloat("BestVictoryTime", value); }
    public static int SecondPlaceCount { get => PlayerPrefs.GetInt("SecondPlaceCount", 0); set => PlayerPrefs.SetInt("SecondPlaceCount", value); }
    public static int ThirdPlaceCount { get => PlayerPrefs.GetInt("ThirdPlaceCount", 0); set => PlayerPrefs.SetInt("ThirdPlaceCount", value); }
    public static int TotalPowerUpCount { get => PlayerPrefs.GetInt("TotalPowerUpCount", 0); set => PlayerPrefs.SetInt("TotalPowerUpCount", value); }
    public static int BestPowerUpCount { get => PlayerPrefs.GetInt("BestPowerUpCount", 0); set => PlayerPrefs.SetInt("BestPowerUpCount", value); }
    public static int PlayEasterXTimes { get => PlayerPrefs.GetInt("PlayEasterXTimes", 0); set => PlayerPrefs.SetInt("PlayEasterXTimes", value); }
    public static int PlayHalloweenXTimes { get => PlayerPrefs.GetInt("PlayHalloweenXTimes", 0); set => PlayerPrefs.SetInt("PlayHalloweenXTimes", value); }
    public static int PlayWinterXTimes { get => PlayerPrefs.GetInt("PlayWinterXTimes", 0); set => PlayerPrefs.SetInt("PlayWinterXTimes", value); }
    public static int TotalCollectedEggCount { get => PlayerPrefs.GetInt("TotalCollectedEggCount", 0); set => PlayerPrefs.SetInt("TotalCollectedEggCount", value); }
    public static int TotalCollectedGoldenEggCount { get => PlayerPrefs.GetInt("TotalCollectedGoldenEggCount", 0); set => PlayerPrefs.SetInt("TotalCollectedGoldenEggCount", value); }
    public static int TotalCollectedHalloweenCandyCount { get => PlayerPrefs.GetInt("TotalCollectedHalloweenCandyCount", 0); set => PlayerPrefs.SetInt("TotalCollectedHalloweenCandyCount", value); }
    public static int TotalZombieKillCount { get => PlayerPrefs.GetInt("TotalZombieKillCount", 0); set => PlayerPrefs.SetInt("TotalZombieKillCount", value); }
    public static int TotalYetiCatch { get => PlayerPrefs.GetInt("TotalYetiCatch", 0); set => PlayerPrefs.SetInt("TotalYetiCatch", value); }
    public static int TotalSeasonSkinCount { get => PlayerPrefs.GetInt("TotalSeasonSkinCount", 0); set => PlayerPrefs.SetInt("TotalSeasonSkinCount", value); }
}
