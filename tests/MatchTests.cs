/*
 * Drives whole matches through the Play helpers and checks game state after each step: screens,
 * player and bot counts, ranks and saved scores, events chosen by date, boosted and trial-skin
 * starts, and weapon lookup. Characters are eliminated by moving them: the tests treat x=1000 or
 * y=30 as outside the living area and the origin as inside, then wait a fraction of a second for
 * the next frame. Each test begins with LaunchToMenu or Launch, which clear PlayerPrefs and
 * rebuild the scene first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DalraVo.Currency;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
    private static GameManager Game => GameManager.Instance;
    private static UIScreenController Screens => UIScreenController.Instance;
    /// <summary>
    /// Replaces the event list with one event whose start and end are both today's month and day,
    /// then runs the check again so the menu shows it at once.
    /// </summary>
    private static void OnlyEventToday(string eventName)
    {
        var today = DateTime.Today;
        ClownEvents.Instance.Events = new List<SpecialEvent> { new SpecialEvent(eventName, today.Month, today.Day, today.Month, today.Day) };
        ClownEvents.Instance.CheckEvent();
    }

    /// <summary>
    /// Matches the exact object name across all engine objects and keeps only the active ones; the
    /// tests use this to find the bots still in play.
    /// </summary>
    private static List<GameObject> Active(string name) => Engine.Objects.Where(o => o.name == name && o.activeSelf).ToList();

    [Fact]
    public void MatchRunsFromPlayToResultAndBackToMenu()
    {
        Play.LaunchToMenu();
        // The name typed into the menu field is the one the player's label shows during the match.
        Play.Do("type nameField Ann");
        Assert.Contains("Bots: 9 spawned", Play.Match());
        Assert.Equal(UIScreenType.Game, Screens.CurrentScreenType);
        // The player count is the player plus each AI on the field.
        Assert.Equal(1 + AIManager.Instance.aiCountOnField, Game.PlayerCount);
        Assert.Equal(Game.PlayerCount.ToString(), Screens.gameScreen.AliveCountText.text);
        Assert.Equal("ClassicGround", Game.MapSprite.sprite.name);
        var player = Game.playerCharacter;
        Assert.Equal("Ann", player.NameText.text);
        Assert.Equal("ClassicBody", player.Body.sprite.name);
        Assert.Equal("Rank0Badge", player.Badge.sprite.name);

        // Moved 10 units from the origin. After 30 seconds the area indicator has fallen below 100
        // but not below 40.
        player.transform.position = new Vector3(10, 0, 0);
        Play.Do("wait 30");
        Assert.InRange(Screens.gameScreen.AreaIndicator.value, 40, 99);
        // Another 120 seconds ends the match, so the survive time lies between 30 and 150 seconds.
        Play.Do("wait 120");
        Assert.Equal(UIScreenType.Result, Screens.CurrentScreenType);
        Assert.Equal("#" + ScoreManager.LastRank, Screens.resultScreen.RankText.text);
        Assert.InRange(ScoreManager.LastSurviveTime, 30, 150);
        // Only one match has run since the fresh launch, so total play time equals this match's
        // survive time.
        Assert.Equal(ScoreManager.LastSurviveTime, ScoreManager.TotalPlayTime);
        Assert.Contains("AMenu: interstitial", Play.Do("click ContinueButton"));
        Assert.Equal(UIScreenType.Menu, Screens.CurrentScreenType);
    }

    [Fact]
    public void BotsOutsideAreEliminatedAndPlayerRankIsTheCountLeft()
    {
        Play.LaunchToMenu();
        Play.Match();
        var bots = Active("BotsItem");
        // All bots go to the origin, then two are moved out to y=30 and one short wait eliminates
        // both. Example: 10 players become 8, and aiCountOnField is 8 - 1 = 7 because the player
        // is counted in PlayerCount.
        foreach (var bot in bots) bot.transform.position = new Vector3(0, 0, 0);
        bots[0].transform.position = bots[1].transform.position = new Vector3(0, 30, 0);
        int left = Game.PlayerCount - 2;
        Play.Do("wait 0.1");
        Assert.Equal(left, Game.PlayerCount);
        Assert.Equal(left - 1, AIManager.Instance.aiCountOnField);

        // A player who drops out ranks as the number still alive including itself, and the count
        // then falls by one. Continuing the example, the rank is 8 and the count is 7.
        Play.Lose();
        Assert.Equal(left, ScoreManager.LastRank);
        Assert.Equal(left - 1, Game.PlayerCount);
        Assert.False(Game.playerCharacter.IsAlive);
        Assert.Equal(UIScreenType.Result, Screens.CurrentScreenType);
    }

    [Fact]
    public void LastOneLeftWinsWithConfettiStarAndReportedScores()
    {
        Play.LaunchToMenu();
        Play.Match();
        // The player stays at the origin while every bot leaves, so the player is the last one
        // left and ranks 1.
        Game.playerCharacter.transform.position = new Vector3(0, 0, 0);
        foreach (var bot in Active("BotsItem")) bot.transform.position = new Vector3(0, 30, 0);
        Play.Do("wait 0.1");
        Assert.Equal(1, ScoreManager.LastRank);
        Assert.True(Game.Confetti.activeSelf);
        // From a fresh start, the win gives one star and records this match's time as the best
        // victory time.
        Assert.Equal(1, CurrencyManager.Instance.StarCurrency.TotalAmount);
        Assert.Equal(1, ScoreManager.TotalVictories);
        Assert.Equal(ScoreManager.LastSurviveTime, ScoreManager.BestVictoryTime);
        Assert.Equal(1, ScoreManager.BestRank);

        // After continuing and three seconds at the menu the confetti is off, and the leaderboard
        // click reports the victory total.
        Play.Do("click ContinueButton", "wait 3");
        Assert.False(Game.Confetti.activeSelf);
        Assert.Contains("LEADERBOARD_TOTAL_VICTORIES_ID: 1", Play.Do("click LeaderboardButton"));
    }

    [Fact]
    public void BestsKeepTheBetterValue()
    {
        Play.LaunchToMenu();
        // Set before the match so the win cannot replace it. The win's longer time loses because a
        // lower victory time counts as better.
        ScoreManager.BestVictoryTime = 0.01f;
        Play.Match();
        foreach (var bot in Active("BotsItem")) bot.transform.position = new Vector3(0, 30, 0);
        Play.Do("wait 0.1", "click ContinueButton");
        Assert.Equal(1, ScoreManager.TotalVictories);
        Assert.Equal(0.01f, ScoreManager.BestVictoryTime);

        // The second match is lost at a rank equal to the player count at that moment, which is
        // worse than the earlier 1, so BestRank stays 1.
        Play.Match();
        int count = Game.PlayerCount;
        Play.Lose();
        Assert.Equal(count, ScoreManager.LastRank);
        Assert.Equal(1, ScoreManager.BestRank);
    }

    [Fact]
    public void TodaysEventShowsItsButtonAndEventPlayBuildsItsMapWithCreatures()
    {
        Play.LaunchToMenu();
        // With today's only event, the menu shows the event button, turns event play on, and
        // switches the button sprite, animator state and particles to that event.
        OnlyEventToday("WinterEvent");
        var menu = Screens.menuScreen;
        Assert.True(menu.EventButton.gameObject.activeSelf);
        Assert.True(Game.isEventPlayActive);
        Assert.Equal("WinterOn", menu.EventButton.GetComponent<Image>().sprite.name);
        Assert.Equal("MenuWinter", menu.MenuAnimator.state);
        Assert.True(menu.EventParticle.activeSelf);

        // The event button toggles event play. The second click below turns it back on before
        // play.
        Play.Do("click EventButton");
        Assert.False(Game.isEventPlayActive);
        Assert.Equal("WinterOff", menu.EventButton.GetComponent<Image>().sprite.name);
        Assert.False(menu.EventParticle.activeSelf);

        // Match is not used here because it would force isEventPlayActive off. The event's ground
        // is used, three creature objects appear, and the event's play counter reaches 1.
        Play.Do("click EventButton", "click playButton", "wait 1");
        Assert.Equal(1, ScoreManager.PlayWinterXTimes);
        Assert.Equal("WinterEventGround", Game.MapSprite.sprite.name);
        Assert.Equal(3, Active("YetisItem").Count);
    }

    [Fact]
    public void EventIsChosenByDateWindowElseClassic()
    {
        Play.LaunchToMenu();
        // Easter's window ended yesterday. Halloween starts tomorrow but ends today, so its end
        // comes before its start in the year. The check still picks it for today, as the
        // assertions below show.
        DateTime today = DateTime.Today, yesterday = today.AddDays(-1), tomorrow = today.AddDays(1), weekAgo = today.AddDays(-7);
        var events = ClownEvents.Instance;
        events.Events = new List<SpecialEvent>
        {
            new SpecialEvent("EasterEvent", weekAgo.Month, weekAgo.Day, yesterday.Month, yesterday.Day),
            new SpecialEvent("HalloweenEvent", tomorrow.Month, tomorrow.Day, today.Month, today.Day)
        };
        events.CheckEvent();
        Assert.Equal("HalloweenEvent", events.CurrentEvent.EventName);
        Assert.Equal("HalloweenOn", Screens.menuScreen.EventButton.GetComponent<Image>().sprite.name);
        Assert.Equal("MenuHalloween", Screens.menuScreen.MenuAnimator.state);

        // Only the past window is left, so nothing matches. The fallback event is named Classic,
        // the event button is hidden and event play is off.
        events.Events.RemoveAt(1);
        events.CheckEvent();
        Assert.Equal("Classic", events.CurrentEvent.EventName);
        Assert.False(Screens.menuScreen.EventButton.gameObject.activeSelf);
        Assert.False(Game.isEventPlayActive);
    }

    [Fact]
    public void EventWithNoMapOfItsNamePlaysClassicMap()
    {
        Play.LaunchToMenu();
        // CarnivalEvent has no map of its name, so play falls back to the classic ground while
        // analytics still reports the season by event name.
        OnlyEventToday("CarnivalEvent");
        Assert.Contains("Analytics: Season_CarnivalEvent", Play.Do("click playButton", "wait 1"));
        Assert.Equal("ClassicGround", Game.MapSprite.sprite.name);
        Assert.Equal(UIScreenType.Game, Screens.CurrentScreenType);
    }

    [Fact]
    public void StartStrongerPlaysVideoAndStartsBoostedMatch()
    {
        Play.LaunchToMenu();
        // A lost match and three seconds back at the menu come before the play-stronger click.
        Play.Match();
        Play.Lose();
        Play.Do("click ContinueButton", "wait 3");
        Assert.Contains("AMenu: rewarded video played", Play.Do("click playStrongerButton", "wait 1"));
        Assert.Equal(UIScreenType.Game, Screens.CurrentScreenType);
        // The boosted match starts with 4 power-ups, and the flag that asked for it is already
        // cleared.
        Assert.Equal(4, ScoreManager.LastPowerUpCount);
        Assert.False(Game.startStrongerFlag);
    }

    [Fact]
    public void TrialSkinStartDressesPlayerAndStopsTheOldBorder()
    {
        Play.LaunchToMenu();
        Play.Match();
        // Thirty seconds let the border close before the loss. The new start must reset the area,
        // so one second later the indicator reads 97 to 100 again.
        Play.Do("wait 30");
        Play.Lose();
        Play.Do("click ContinueButton");
        // StartGame is called directly in ClosingBorder mode with an Elf skin, and the player
        // wears its body sprite.
        Game.StartGame(GameMode.ClosingBorder, false, new SkinSprites { name = "Elf", body = new Sprite { name = "ElfBody" } });
        Play.Do("wait 1");
        Assert.Equal("ElfBody", Game.playerCharacter.Body.sprite.name);
        Assert.InRange(Screens.gameScreen.AreaIndicator.value, 97, 100);
    }

    [Fact]
    public void WeaponLookupGivesCopyOfListedEntryOrTheFirst()
    {
        Play.Launch();
        // The knife lookup returns an entry of the requested type that is not contained in
        // MeleeWeapons. Unknown value 99 falls back to the first listed entry: Fist for melee and
        // Pistol for range.
        var knife = Game.GetMeleeWeapon(MeleeWeaponType.Knife);
        Assert.Equal(MeleeWeaponType.Knife, knife.type);
        Assert.DoesNotContain(knife, Game.MeleeWeapons);
        Assert.Equal(MeleeWeaponType.Fist, Game.GetMeleeWeapon((MeleeWeaponType) 99).type);
        Assert.Equal(RangeWeaponType.Rifle, Game.GetRangeWeapon(RangeWeaponType.Rifle).type);
        Assert.Equal(RangeWeaponType.Pistol, Game.GetRangeWeapon((RangeWeaponType) 99).type);
    }
}
