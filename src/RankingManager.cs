using System.Collections.Generic;
using UnityEngine;

namespace DalraVo.Ranking
{
    /// <summary>
    /// The player ranks by stars; CurrentRank is the opened one, kept in PlayerPrefs by index.
    /// </summary>
    public class RankingManager : MonoBehaviour
    {
        private static RankingManager instance;
        public static RankingManager Instance => instance;

        public List<RankData> Ranks = new List<RankData>
        {
            new RankData { requiredStars = 0 },
            new RankData { requiredStars = 10 },
            new RankData { requiredStars = 30 },
            new RankData { requiredStars = 60 }
        };

        private static int CurrentRankIndex => PlayerPrefs.GetInt("CurrentRankIndex", 0);
        public static RankData CurrentRank => instance.Ranks[CurrentRankIndex];

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
        }

        /// <summary>
        /// True when the stars reach the rank after the opened one.
        /// </summary>
        public bool CanOpenABadge(int stars)
        {
            return CurrentRankIndex + 1 < Ranks.Count && stars >= Ranks[CurrentRankIndex + 1].requiredStars;
        }
    }
}
