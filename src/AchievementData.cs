/*
 * One level of an achievement. Its lock status and collected flag live in PlayerPrefs under keys
 * built from Id, so two entries that share an Id also share both values. A level can pay out only
 * when it is unlocked and not yet collected.
 */
using System;
using UnityEngine;

namespace DalraVo.Achievement
{
    /// <summary>
    /// One level of an achievement chain; its status and collected reward are kept in PlayerPrefs
    /// by Id.
    /// </summary>
    [Serializable]
    public class AchievementData
    {
        public int Id;
        public AchievementType Type;
        public int Level;
        public Sprite Visual;
        public string Description;
        public int TargetPoint;
        public int Reward;

        public AchievementStatus GetAchievementStatus()
        {
            // With no saved value, the level reads as Locked.
            return (AchievementStatus) PlayerPrefs.GetInt("AchievementStatus_" + Id, (int) AchievementStatus.Locked);
        }

        public void Unlock()
        {
            PlayerPrefs.SetInt("AchievementStatus_" + Id, (int) AchievementStatus.Unlocked);
        }

        public bool IsRewardCollected()
        {
            return PlayerPrefs.GetInt("AchievementCollected_" + Id, 0) == 1;
        }

        public void CollectReward()
        {
            PlayerPrefs.SetInt("AchievementCollected_" + Id, 1);
        }

        public bool CanCollectReward()
        {
            return GetAchievementStatus() == AchievementStatus.Unlocked && !IsRewardCollected();
        }
    }
}
