using System;
using UnityEngine;

namespace DalraVo.Currency
{
    /// <summary>
    /// The stars the player owns, kept in PlayerPrefs.
    /// </summary>
    [Serializable]
    public class StarCurrency
    {
        public int TotalAmount
        {
            get => PlayerPrefs.GetInt("StarTotalAmount", 0);
            private set => PlayerPrefs.SetInt("StarTotalAmount", value);
        }

        public void Earn(int amount)
        {
            TotalAmount += amount;
        }
    }
}
