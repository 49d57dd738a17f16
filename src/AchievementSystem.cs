/*
 * Holds every achievement level in one list, built in Awake from one chain per type. Each chain's
 * levels take consecutive Ids from the list's running count, and each level pays one star more
 * than the one before. CheckAchievement compares a reported value with each level of the type,
 * then unlocks and announces the levels reached. CollectAchievement pays a level's stars through
 * the star currency. Because Ids come from list position, reordering the chains changes which
 * saved PlayerPrefs status each level reads.
 */
using System.Collections.Generic;
using DalraVo.Currency;
using UnityEngine;

namespace DalraVo.Achievement
{
    /// <summary>
    /// The achievement chains: each type has levels of rising targets (falling for
    /// BestVictoryTime, where a lower time is better). A level unlocks when its target is reached
    /// and pays its stars when collected.
    /// </summary>
    public class AchievementSystem : MonoBehaviour
    {
        private static AchievementSystem instance;
        public static AchievementSystem Instance => instance;

        public delegate void AchievementUnlockAction(string name, string description, int reward);
        public static event AchievementUnlockAction OnAchievementUnlocked;

        public List<AchievementData> Achievements = new List<AchievementData>();

        private void Awake()
        {
            // Only the first instance becomes Instance, but every instance still builds its own
            // list.
            if (instance == null)
            {
                instance = this;
            }

            AddChain(AchievementType.TotalPlayTime, "Play for {0} minutes", 10, 60, 180);
            AddChain(AchievementType.TotalStarCount, "Own {0} stars", 5, 20, 50);
            AddChain(AchievementType.TotalVictories, "Win {0} matches", 1, 5, 20);
            AddChain(AchievementType.BestKillCount, "Kill {0} enemies in one match", 3, 6, 9);
            // Lower targets are harder here: a time of 110 reaches the 150 and 120 levels but not
            // the 100 level.
            AddChain(AchievementType.BestVictoryTime, "Win in less than {0} seconds", 150, 120, 100);
            AddChain(AchievementType.SecondPlace, "Finish second {0} times", 1, 5, 20);
            AddChain(AchievementType.ThirdPlace, "Finish third {0} times", 1, 5, 20);
            AddChain(AchievementType.TotalKillCount, "Kill {0} enemies", 10, 50, 200);
            AddChain(AchievementType.TotalVictoriesOnSnow, "Win {0} matches on snow", 1, 5, 20);
            AddChain(AchievementType.PlayEasterEvent, "Play the Easter event {0} times", 1, 5, 20);
            AddChain(AchievementType.TotalEasterEgg, "Collect {0} Easter eggs", 10, 50, 200);
            AddChain(AchievementType.TotalGoldenEgg, "Collect {0} golden eggs", 1, 5, 20);
            AddChain(AchievementType.TotalCandyCount, "Collect {0} candies", 10, 50, 200);
            AddChain(AchievementType.TotalZombieKillCount, "Kill {0} zombies", 10, 50, 200);
            AddChain(AchievementType.TotalYetiCatch, "Catch {0} yetis", 1, 5, 20);
            AddChain(AchievementType.CollectWinterSkin, "Collect {0} winter skins", 1, 2, 3);
        }

        private void AddChain(AchievementType type, string description, params int[] targets)
        {
            for (int level = 0; level < targets.Length; level++)
            {
                Achievements.Add(new AchievementData
                {
                    Id = Achievements.Count, Type = type, Level = level,
                    Description = string.Format(description, targets[level]), TargetPoint = targets[level], Reward = level + 1
                });
            }
        }

        /// <summary>
        /// Unlocks every locked level of the type whose target the value reaches.
        /// </summary>
        public void CheckAchievement(AchievementType type, int value)
        {
            foreach (AchievementData data in Achievements)
            {
                bool reached = type == AchievementType.BestVictoryTime ? value <= data.TargetPoint : value >= data.TargetPoint;
                // An unlocked level stays unlocked in PlayerPrefs, so the event fires once per
                // level. Several levels can unlock in one call: TotalKillCount with a value of 60
                // unlocks the 10 and 50 levels.
                if (data.Type == type && reached && data.GetAchievementStatus() == AchievementStatus.Locked)
                {
                    data.Unlock();
                    if (OnAchievementUnlocked != null)
                    {
                        // Listeners get the type's name, not the level's own name.
                        OnAchievementUnlocked(type.ToString(), data.Description, data.Reward);
                    }
                }
            }
        }

        /// <summary>
        /// Pays an unlocked, uncollected level's stars; false for any other.
        /// </summary>
        public bool CollectAchievement(AchievementType type, int id)
        {
            // The Id alone identifies a level, but the type must also match or nothing is paid.
            AchievementData data = Achievements.Find(a => a.Type == type && a.Id == id);
            if (data == null || !data.CanCollectReward())
            {
                return false;
            }

            data.CollectReward();
            CurrencyManager.Instance.StarCurrency.Earn(data.Reward);
            return true;
        }

        /// <summary>
        /// The first level of the type not yet collected, or null when the chain is done.
        /// </summary>
        public AchievementData GetNextAchievementDataForType(AchievementType type)
        {
            // Returns the lowest uncollected level of the type, which may still be locked.
            return Achievements.Find(a => a.Type == type && !a.IsRewardCollected());
        }

        public bool CanCollectAnyReward()
        {
            // True when any level of any type is unlocked and not yet collected.
            return Achievements.Exists(a => a.CanCollectReward());
        }
    }
}
