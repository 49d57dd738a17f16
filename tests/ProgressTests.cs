/*
 * Covers long-term progress: achievements with chained levels and star rewards, unlocking from
 * saved scores at launch, social buttons that unlock skins, session and consecutive-day counts,
 * the rate popup and the daily skin. Stars are read from the star currency's total. Saved state is
 * set through PlayerPrefs or score fields between two launches, and the second launch uses fresh:
 * false so the launch code reads that state.
 */
using System;
using System.Linq;
using DalraVo.Achievement;
using DalraVo.Currency;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    private static AchievementSystem Achievements => AchievementSystem.Instance;
    private static MenuScreen Menu => UIScreenController.Instance.menuScreen;
    private static AchievementItem Item(AchievementType type) => UIScreenController.Instance.achievementScreen.Items[(int) type];
    private static int Stars => CurrencyManager.Instance.StarCurrency.TotalAmount;

    /// <summary>
    /// Plays a match, sends each active bot to y=30 so the player is the last one alive, then
    /// continues to the menu and waits three seconds.
    /// </summary>
    private static void Win()
    {
        Play.Match();
        foreach (var bot in Engine.Objects.Where(o => o.name == "BotsItem" && o.activeSelf)) bot.transform.position = new Vector3(0, 30, 0);
        Play.Do("wait 0.1", "click ContinueButton", "wait 3");
    }

    [Fact]
    public void CollectingEarnsStarsChainsToNextLevelAndHidesAtChainEnd()
    {
        Play.LaunchToMenu();
        Win();
        // After the first win an achievement can be collected, so the menu's notify hover is on.
        Assert.True(Menu.achievementNotifyHover.activeSelf);
        Play.Do("click achievementButton");
        var victories = Item(AchievementType.TotalVictories);
        // The first TotalVictories level stands at 1 of 1 and can be collected.
        Assert.Equal("1/1", victories.RatioText.text);
        Assert.Equal("1颗星", victories.RewardText.text);
        Assert.True(victories.CollectButton.interactable);
        Assert.True(victories.StarImage.enabled);

        // Collecting adds this level's star to the one from the win, making 2. A star flies
        // across, and the shown total catches up after a second. The item then moves to its next
        // level at 1 of 5, which cannot be collected yet.
        Play.Do("click TotalVictories/CollectButton");
        Assert.Equal(2, Stars);
        Assert.True(UIScreenController.Instance.achievementScreen.FlyingStar.gameObject.activeSelf);
        Play.Do("wait 1");
        Assert.Equal("2", UIScreenController.Instance.achievementScreen.StarTotalText.text);
        Assert.Equal("Win 5 matches", victories.DescriptionText.text);
        Assert.Equal("1/5", victories.RatioText.text);
        Assert.False(victories.CollectButton.interactable);

        // Three collects take the three BestVictoryTime levels in turn and raise the stars from 2
        // to 8, so those levels give 6 in all. The item hides once its chain has ended.
        Play.Do("click BestVictoryTime/CollectButton", "click BestVictoryTime/CollectButton", "click BestVictoryTime/CollectButton");
        Assert.Equal(8, Stars);
        Assert.False(Item(AchievementType.BestVictoryTime).gameObject.activeSelf);
        // Back at the menu nothing is left to collect, so the hover is off.
        Play.Do("click BackButton");
        Assert.False(Menu.achievementNotifyHover.activeSelf);
    }

    [Fact]
    public void LaunchUnlocksLevelsReachedAndLowerTimeIsBetterForBestVictoryTime()
    {
        // The scores are set after clearing prefs and before a non-fresh launch, so the launch
        // unlocks each level the saved values reach.
        PlayerPrefs.DeleteAll();
        ScoreManager.TotalKillCount = 50;
        ScoreManager.BestVictoryTime = 130;
        Play.Launch(fresh: false);
        var kills = Achievements.Achievements.Where(a => a.Type == AchievementType.TotalKillCount).ToList();
        var times = Achievements.Achievements.Where(a => a.Type == AchievementType.BestVictoryTime).ToList();
        // 50 kills reach the first two kill levels. A best time of 130 reaches only the first time
        // level, because a lower time is better for that type.
        Assert.Equal(new[] { AchievementStatus.Unlocked, AchievementStatus.Unlocked, AchievementStatus.Locked }, kills.Select(a => a.GetAchievementStatus()));
        Assert.Equal(new[] { AchievementStatus.Unlocked, AchievementStatus.Locked, AchievementStatus.Locked }, times.Select(a => a.GetAchievementStatus()));

        // Collecting a locked level fails, an unlocked level succeeds once, and a repeat fails.
        // The one success gives 1 star and makes the second kill level the next one.
        Assert.False(Achievements.CollectAchievement(AchievementType.TotalKillCount, kills[2].Id));
        Assert.True(Achievements.CollectAchievement(AchievementType.TotalKillCount, kills[0].Id));
        Assert.False(Achievements.CollectAchievement(AchievementType.TotalKillCount, kills[0].Id));
        Assert.Equal(1, Stars);
        Assert.Same(kills[1], Achievements.GetNextAchievementDataForType(AchievementType.TotalKillCount));
    }

    [Fact]
    public void SocialButtonOpensAppThenPageUnlocksSkinOnceAndMovesOn()
    {
        Play.LaunchToMenu();
        // Both OpenURL calls appear in the output. After a second, the congrats screen names the
        // YouTube skin and the shown button moves on to Instagram.
        string output = Play.Do("click youtubeButton", "wait 1");
        Assert.Contains("OpenURL https://youtube.com/examplestudio", output);
        Assert.Contains("OpenURL https://www.youtube.com/examplestudio", output);
        Assert.True(UIScreenController.Instance.congratsScreen.gameObject.activeSelf);
        Assert.Equal("ytItem", UIScreenController.Instance.congratsScreen.SkinNamesText.text);
        Assert.True(Utils.instance.instagramButton.gameObject.activeSelf);
        Assert.False(Utils.instance.youtubeButton.gameObject.activeSelf);
        // Closing the congrats screen leaves the collection's IndexList empty.
        Play.Do("click CloseButton");
        Assert.Empty(SkinCollection.Instance.IndexList);

        // "pause 0" leaves the app and comes back at once. The app link then counts as opened, so
        // no web page follows and the skin opens. A zero-length pause adds no session, so the
        // count stays at the 2 from LaunchToMenu.
        output = Play.Do("click instagramButton", "pause 0", "wait 1");
        Assert.Contains("OpenURL instagram://", output);
        Assert.DoesNotContain("https://www.instagram.com", output);
        Assert.True(Utils.instance.insItem.Opened);
        Assert.Equal(2, Utils.instance.SessionCount);
    }

    [Fact]
    public void ButtonsRotateThroughEveryPlatformOnceAllAreOpened()
    {
        Play.LaunchToMenu();
        // All four skins are marked opened and the current button is set to Youtube before the
        // relaunch, so clicks only rotate the buttons and no congrats screen opens.
        foreach (var name in new[] { "fbItem", "twItem", "ytItem", "insItem" }) PlayerPrefs.SetInt("SkinOpened_" + name, 1);
        PlayerPrefs.SetString("CurrentPlatformButtonName", "Youtube");
        Play.Launch(fresh: false);
        // Youtube appears again at the end to check that the rotation wraps after twitterButton.
        var order = new[] { "youtubeButton", "instagramButton", "facebookButton", "twitterButton", "youtubeButton" };
        for (int i = 0; i < 4; i++)
        {
            Assert.True(Menu.SocialMediaButtons.transform.FindChild(order[i]).gameObject.activeSelf);
            Play.Do("click " + order[i], "wait 1");
            Assert.True(Menu.SocialMediaButtons.transform.FindChild(order[i + 1]).gameObject.activeSelf);
        }
        Assert.False(UIScreenController.Instance.congratsScreen.gameObject.activeSelf);
    }

    [Fact]
    public void PauseOfAMinuteCountsNewSession()
    {
        // LaunchToMenu launches twice, giving 2 sessions, and a 60-second pause adds a third.
        Play.LaunchToMenu();
        Play.Do("pause 60");
        Assert.Equal(3, Utils.instance.SessionCount);
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(1, 2)]
    [InlineData(3, 1)]
    public void ConsecutiveDaysCountOnlyDaysInARow(int daysSinceLastSession, int expected)
    {
        Play.Launch();
        // LastSessionDay holds whole days counted from DateTime's zero point, which is ticks
        // divided by ticks per day. The same day keeps the count at 1, yesterday gives 2, and a
        // 3-day gap resets it to 1.
        PlayerPrefs.SetInt("LastSessionDay", (int) (DateTime.Today.AddDays(-daysSinceLastSession).Ticks / TimeSpan.TicksPerDay));
        Play.Launch(fresh: false);
        Assert.Equal(expected, Utils.ConsecutiveDayCount);
    }

    [Fact]
    public void SecondDayInARowOffersRatePopupAfterMatch()
    {
        Play.LaunchToMenu();
        // Saving yesterday makes today the second day in a row, and after a lost match that opens
        // the rate popup on continue.
        PlayerPrefs.SetInt("LastSessionDay", (int) (DateTime.Today.AddDays(-1).Ticks / TimeSpan.TicksPerDay));
        Play.Launch(fresh: false);
        Play.Match();
        Play.Lose();
        Play.Do("click ContinueButton");
        Assert.True(RatePopup.Instance.Popup.activeSelf);
    }

    [Fact]
    public void NewPlayDayOpensDailySkinWithCongratsAtLaunch()
    {
        Play.Launch();
        Assert.False(SkinCollection.Instance.Items[4].Opened);
        // Item 4 is still locked after a fresh launch. With yesterday saved in yyyy-MM-dd form,
        // the next launch counts a second play day, opens that item and names it on the congrats
        // screen.
        PlayerPrefs.SetString("LastPlayDay", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
        Play.Launch(fresh: false);
        Assert.Equal(2, SkinCollection.Instance.PlayDayCount);
        Assert.True(SkinCollection.Instance.Items[4].Opened);
        Assert.Equal("dailyItem", UIScreenController.Instance.congratsScreen.SkinNamesText.text);
    }
}
