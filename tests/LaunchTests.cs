/*
 * Checks what a non-fresh launch does with saved state: it counts the session, grants stars once
 * for victories saved before launch, scales and tiles the map sprite, and sets the ad unit ids. A
 * second launch raises the session count again.
 */
using DalraVo.Currency;
using UnityEngine;
using Xunit;

public class LaunchTests
{
    [Fact]
    public void LaunchCountsSessionsGrantsPastVictoryStarsOnceAndSetsUpMapAndAdUnits()
    {
        PlayerPrefs.DeleteAll();
        ScoreManager.TotalVictories = 3;
        Play.Launch(fresh: false);
        Assert.Equal(1, Utils.instance.SessionCount);
        Assert.Equal(3, CurrencyManager.Instance.StarCurrency.TotalAmount);
        Assert.Equal(20, GameManager.Instance.MapSprite.transform.localScale.x);
        Assert.Equal(36, GameManager.Instance.MapSprite.material.GetInt("RepeatX"));
        Assert.Equal("rewarded_video", AdUtilities.RewardedAdUnitId);
        Assert.Equal("interstitial", AdUtilities.InterstitalAdUnitId);

        string output = Play.Launch(fresh: false);
        Assert.Equal(2, Utils.instance.SessionCount);
        Assert.Contains("Tracking: active day 0", output);
        // The count is still 3 after the second launch, so the grant for past victories is not
        // repeated.
        Assert.Equal(3, CurrencyManager.Instance.StarCurrency.TotalAmount);
    }
}
