/*
 * Checks the store, remote config, interstitial pacing and the start of notifications. Config
 * builds a remote command that sets interstitial pacing with show gaps of 1 and 2.
 * MatchShowsInterstitial plays and loses one match and tells whether continuing printed an
 * interstitial. A no-ads status saved under the old NoAdsStatus key is moved into the store
 * catalog at launch.
 */
using System;
using System.Linq;
using DalraVo.TransportLayer;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    private static MenuScreen Menu => UIScreenController.Instance.menuScreen;
    private static string Config(float minShowTime, float minPlayTime) =>
        "remote GeneralGameConfig {\"gameConfig\":{\"interstitialConfig\":{\"minShowTime\":" + minShowTime + ",\"minPlayTime\":" + minPlayTime + ",\"showGaps\":[1,2]}}}";

    private static bool MatchShowsInterstitial()
    {
        Play.Match();
        Play.Lose();
        return Play.Do("click ContinueButton").Contains("Ad: interstitial interstitial shown");
    }

    [Fact]
    public void NoAdsPurchaseIsAnsweredUnpaidAndButtonStays()
    {
        Play.LaunchToMenu();
        Assert.True(Menu.NoAds.gameObject.activeSelf);
        // The purchase is answered as failed, so the status stays NotPurchased and the button
        // remains.
        Assert.Contains("purchase failed : no_ads", Play.Do("click NoAds"));
        Assert.True(Menu.NoAds.gameObject.activeSelf);
        Assert.Equal(PurchaseStatus.NotPurchased, TransportLayer.Instance.IAPStoreCatalog.GetProductInfo("no_ads").purchaseStatus);
    }

    [Theory]
    [InlineData(PurchaseStatus.Purchased, false, true)]
    [InlineData(PurchaseStatus.Pending, false, false)]
    [InlineData(PurchaseStatus.Invalid, true, false)]
    public void OldNoAdsStatusMovesIntoCatalogOnce(PurchaseStatus old, bool buttonShown, bool adsOff)
    {
        Play.LaunchToMenu();
        // The old key is written before a non-fresh launch. Purchased hides the button and
        // disables ads, Pending hides the button without disabling ads, and Invalid keeps the
        // button. The old key is removed in each case.
        PlayerPrefs.SetInt("NoAdsStatus", (int) old);
        string output = Play.Launch(fresh: false);
        Assert.Equal(old, TransportLayer.Instance.IAPStoreCatalog.GetProductInfo("no_ads").purchaseStatus);
        Assert.False(PlayerPrefs.HasKey("NoAdsStatus"));
        Assert.Equal(buttonShown, Menu.NoAds.gameObject.activeSelf);
        Assert.Equal(adsOff, output.Contains("Ad: banner disabled") && output.Contains("Ad: interstitial disabled"));
    }

    [Fact]
    public void StoreInitializeFailureHidesBothButtons()
    {
        Play.LaunchToMenu();
        // Reads the private static StoreInitializeFailed callback through reflection and invokes
        // it.
        var failed = (Action) typeof(TransportLayer.IAPStoreManager).GetField("StoreInitializeFailed", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
        failed();
        Assert.False(Menu.NoAds.gameObject.activeSelf);
        Assert.False(Menu.RestoreIAP.gameObject.activeSelf);
    }

    [Fact]
    public void RemoteConfigReplacesPacingAndEmptyValueKeepsDefaults()
    {
        Play.LaunchToMenu();
        var pacing = RemoteSettingsUtility.Instance.GeneralConfig.gameConfig.interstitialConfig;
        // An empty value keeps the defaults, which already have gaps 1 and 2. The pacing object is
        // read before the commands and shows the new minPlayTime afterwards, so remote values
        // update that same object.
        Assert.Contains("default remote setting", Play.Do("remote GeneralGameConfig "));
        Assert.Equal(new[] { 1, 2 }, pacing.showGaps);

        Assert.Contains("saved remote setting", Play.Do(Config(0, 0)));
        Assert.Equal(0, pacing.minPlayTime);
        Assert.True(MatchShowsInterstitial());
    }

    // A new session's first match may show an ad; later matches count down the gaps.
    [Fact]
    public void InterstitialSkipsGapVisitsAndWrapsRoundTheGaps()
    {
        Play.LaunchToMenu();
        Play.Do(Config(0, 0));
        // With both minimums at zero, seven matches in a row give true, true, false, false, true,
        // false, true. After the second ad two matches are skipped, then one, and the gap list
        // wraps. That makes four ads in all.
        var shown = Enumerable.Range(0, 7).Select(_ => MatchShowsInterstitial()).ToArray();
        Assert.Equal(new[] { true, true, false, false, true, false, true }, shown);
        Assert.Equal(4, DataManager.InterstitialAdCount);
    }

    [Theory]
    [InlineData(1000, 0)]
    [InlineData(0, 1000)]
    public void InterstitialWaitsForTimeSinceLastAdAndMatchLength(float minShowTime, float minPlayTime)
    {
        Play.LaunchToMenu();
        Play.Do(Config(minShowTime, minPlayTime));
        Assert.True(MatchShowsInterstitial());
        Assert.False(MatchShowsInterstitial());
    }

    [Fact]
    public void NotificationManagerStartsOnFirstMenuVisitOnly()
    {
        Play.Launch();
        // Going from the first screen straight into a match leaves notifications off. They start
        // on the first return to the menu and not on later menu visits.
        Play.Do("click playButton", "click OkButton", "wait 1");
        Assert.False(DataManager.NotificationInitializedFirstTime);
        Play.Lose();
        Assert.Contains("Notifications: initialized", Play.Do("click ContinueButton"));
        Assert.True(DataManager.NotificationInitializedFirstTime);
        Assert.DoesNotContain("Notifications: initialized", Play.Do("click skinsButton", "click BackButton"));
    }
}
