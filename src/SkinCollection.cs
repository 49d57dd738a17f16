using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The skins to open. IndexList holds the indexes of the items opened since the congrats popup
/// last closed.
/// </summary>
public class SkinCollection : MonoBehaviour
{
    private static SkinCollection instance;
    public static SkinCollection Instance => instance;

    public List<SkinItem> Items;
    public List<int> IndexList;

    public int PlayDayCount
    {
        get => PlayerPrefs.GetInt("PlayDayCount", 0);
        private set => PlayerPrefs.SetInt("PlayDayCount", value);
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Counts today as a play day once.
    /// </summary>
    public void DailyPlayCalculation()
    {
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        if (PlayerPrefs.GetString("LastPlayDay", string.Empty) != today)
        {
            PlayerPrefs.SetString("LastPlayDay", today);
            PlayDayCount++;
        }
    }

    /// <summary>
    /// Opens the daily items whose play days are reached.
    /// </summary>
    public void CheckItems()
    {
        foreach (SkinItem item in Items)
        {
            if (item.RequiredPlayDays > 0 && !item.Opened && PlayDayCount >= item.RequiredPlayDays)
            {
                item.OpenItem();
            }
        }
    }
}
