/*
 * Walks through the screens: the first screen of a fresh install, entering the tutorial from play
 * and from the menu, the menu buttons and their services, and the loading background fade. Screen
 * changes are checked through CurrentScreenType and through which screen objects are active after
 * each click.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    private static UIScreenController Screens => UIScreenController.Instance;

    [Fact]
    public void FirstScreenDrawsSupportAndMoreGamesAndPlayGoesThroughTutorialToMatch()
    {
        Play.Launch();
        Assert.True(Screens.firstScreen.gameObject.activeSelf);
        // The screen command renders the first screen into Engine.Drawn, and one of the drawn
        // items is a label with the support contact.
        Play.Do("screen");
        Assert.Contains(Engine.Drawn, d => d.Contains("support@") && d.StartsWith("label"));
        // A tap at 1750, 560 hits the more-games area, and escape brings up the exit prompt.
        Assert.Contains("AMenu: more games", Play.Do("tap 1750 560"));
        Assert.Contains("AMenu: exit prompt", Play.Do("key escape"));

        // Play from the first screen goes through the tutorial with from set to 1. OK marks the
        // tutorial seen and moves to loading.
        Play.Do("click playButton");
        Assert.Equal(UIScreenType.Tutorial, Screens.CurrentScreenType);
        Assert.Equal(1, TutorialScreen.from);
        Play.Do("click OkButton");
        Assert.True(TutorialScreen.TutorialShowed);
        Assert.Equal(UIScreenType.Loading, Screens.CurrentScreenType);
        Assert.False(Screens.firstScreen.gameObject.activeSelf);
    }

    [Fact]
    public void LoadingBackgroundFadesSettleOnTransparentAndOpaque()
    {
        Play.LaunchToMenu();
        var menu = Screens.menuScreen;
        // A fade to alpha 0 settles at exactly 0 within 3 seconds. A fade to an opaque color is
        // partway after 0.1 seconds and exactly 1 after 3 more.
        menu.StartBackgroundLoading(new Color(0.1f, 0.1f, 0.1f, 0));
        Play.Do("wait 3");
        Assert.Equal(0, menu.LoadingBackground.color.a);
        menu.StartBackgroundLoading(new Color(0.1f, 0.1f, 0.1f));
        Play.Do("wait 0.1");
        Assert.InRange(menu.LoadingBackground.color.a, 0.1f, 0.9f);
        Play.Do("wait 3");
        Assert.Equal(1, menu.LoadingBackground.color.a);
    }

    [Fact]
    public void LaunchOpensMenuOnceTutorialWasSeen()
    {
        Play.Launch();
        TutorialScreen.TutorialShowed = true;
        Play.Launch(fresh: false);
        Assert.False(Screens.firstScreen.gameObject.activeSelf);
        Assert.Equal(UIScreenType.Menu, Screens.CurrentScreenType);
        Assert.True(Screens.menuScreen.gameObject.activeSelf);
    }

    [Fact]
    public void MenuButtonsOpenTheirScreensAndServices()
    {
        Play.LaunchToMenu();
        Play.Do("type nameField Ann");
        Assert.Equal("Ann", Values.Instance.PlayerName);

        // CurrencyPanel also leads to the achievement screen.
        foreach (var (button, screen) in new[] { ("skinsButton", UIScreenType.Skins), ("achievementButton", UIScreenType.Achievement), ("CurrencyPanel", UIScreenType.Achievement) })
        {
            Play.Do("click " + button);
            Assert.Equal(screen, Screens.CurrentScreenType);
            Play.Do("click BackButton");
            Assert.Equal(UIScreenType.Menu, Screens.CurrentScreenType);
        }

        Assert.Contains("Leaderboards:", Play.Do("click LeaderboardButton"));
        Assert.Contains("Share sheet", Play.Do("click ShareButton"));
        Play.Do("click RateButton");
        Assert.True(RatePopup.Instance.Popup.activeSelf);
        // Rate now opens the store page, closes the popup and keeps the popup from being offered
        // again.
        Assert.Contains("OpenURL market://details?id=", Play.Do("click RateNowButton"));
        Assert.False(RatePopup.Instance.Popup.activeSelf);
        Assert.False(RatePopup.Instance.CanShowRate());
    }

    [Theory]
    [InlineData("TutorialBigButton")]
    [InlineData("TutorialSmallButton")]
    public void TutorialFromMenuReturnsToMenuWhileFromPlayStartsMatch(string tutorialButton)
    {
        Play.LaunchToMenu();
        Play.Do("click " + tutorialButton);
        // Entered from the menu, the tutorial sets from to 0 and OK returns to the menu. Resetting
        // TutorialShowed makes play go through the tutorial again, this time ending on loading.
        Assert.Equal(0, TutorialScreen.from);
        Play.Do("click OkButton");
        Assert.Equal(UIScreenType.Menu, Screens.CurrentScreenType);

        TutorialScreen.TutorialShowed = false;
        Play.Do("click playButton", "click OkButton");
        Assert.Equal(UIScreenType.Loading, Screens.CurrentScreenType);
    }
}
