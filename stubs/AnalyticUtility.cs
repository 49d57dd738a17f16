// Stand-in for the analytics service: each call prints the event it would send.
using UnityEngine;

public static class AnalyticUtility
{
    public const string MainMenuPlay = "MainMenu_Play";
    public const string MainMenuNoAds = "MainMenu_NoAds";
    public const string MainMenuRestoreIAP = "MainMenu_RestoreIAP";
    public const string MainMenuAchievement = "MainMenu_Achievement";
    public const string MainMenuTutorial = "MainMenu_Tutorial";
    public const string MainMenuSkins = "MainMenu_Skins";
    public const string MainMenuLeaderboard = "MainMenu_Leaderboard";
    public const string MainMenuShareGame = "MainMenu_ShareGame";
    public const string MainMenuStartStronger = "MainMenu_StartStronger";
    public const string MainMenuFacebook = "MainMenu_Facebook";
    public const string MainMenuTwitter = "MainMenu_Twitter";
    public const string MainMenuYoutube = "MainMenu_Youtube";
    public const string MainMenuInstagram = "MainMenu_Instagram";

    public static void SendEvent(string eventName) { Debug.Log("Analytics: " + eventName); }
    public static void SendEvent(string eventName, float value) { Debug.Log("Analytics: " + eventName + " " + value); }
    public static void LogGD_PlayerEvent(string category, string action) { Debug.Log("Analytics: player " + category + " " + action); }
    public static void LogGD_PlayerEvent(string category, string action, float value) { Debug.Log("Analytics: player " + category + " " + action + " " + value); }
    public static void LogUI_ButtonEvent(string screen, string button) { Debug.Log("Analytics: button " + screen + " " + button); }
    public static void LogUI_PopupEvent(string popup, string action) { Debug.Log("Analytics: popup " + popup + " " + action); }
    public static void SetKillDimension(int kills) { Debug.Log("Analytics: kill dimension " + kills); }
    public static void SetTimeDimension(int seconds) { Debug.Log("Analytics: time dimension " + seconds); }
    public static void SetVictoryDimension(int victories) { Debug.Log("Analytics: victory dimension " + victories); }
    public static void SetSocialProperty(string property) { Debug.Log("Analytics: social property " + property); }
}
