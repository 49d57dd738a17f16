/*
 * The achievement kinds. AchievementScreen casts item indices to these values, so their order must
 * match the screen's item order.
 */
namespace DalraVo.Achievement
{
    public enum AchievementType
    {
        TotalPlayTime,
        TotalStarCount,
        TotalVictories,
        BestKillCount,
        BestVictoryTime,
        SecondPlace,
        ThirdPlace,
        TotalKillCount,
        TotalVictoriesOnSnow,
        PlayEasterEvent,
        TotalEasterEgg,
        TotalGoldenEgg,
        TotalCandyCount,
        TotalZombieKillCount,
        TotalYetiCatch,
        CollectWinterSkin
    }
}
