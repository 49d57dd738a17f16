/*
 * Serializable rank entry: the stars needed to reach it and its badge sprite.
 */
using System;
using UnityEngine;

namespace DalraVo.Ranking
{
    [Serializable]
    public class RankData
    {
        public int requiredStars;
        public Sprite rankBadge;
    }
}
