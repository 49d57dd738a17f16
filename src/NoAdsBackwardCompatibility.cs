using UnityEngine;

/// <summary>
/// The no-ads status that older versions kept as an int (a PurchaseStatus value) under one key.
/// </summary>
public class NoAdsBackwardCompatibility
{
    private const string OldNoAdsKey = "NoAdsStatus";

    public bool ContainsOldIAP()
    {
        return PlayerPrefs.HasKey(OldNoAdsKey);
    }

    public int GetNoAdsStatus()
    {
        return PlayerPrefs.GetInt(OldNoAdsKey, 0);
    }

    public void RemoveOldData()
    {
        PlayerPrefs.DeleteKey(OldNoAdsKey);
    }
}
