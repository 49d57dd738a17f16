// Stand-in for the channel SDK glue AMenu (banner, interstitial, rewarded video, exit prompt and
// more games). Nothing is shown: each call prints what the SDK would show.
using UnityEngine;

public class AMenu
{
    public static AMenu mInstance = new AMenu();

    // True: the channel allows the rate, share, leaderboard and social controls.
    public static bool off_ctr = true;
    public static MenuScreen menuScreen;
    public static GUIStyle Bg3DMsy = new GUIStyle();

    public void showBanner(int type, int delay) { Debug.Log("AMenu: banner"); }
    public void showInterstitial(int type, int delay) { Debug.Log("AMenu: interstitial"); }
    public void showExit() { Debug.Log("AMenu: exit prompt"); }
    public void showMoreGame2() { Debug.Log("AMenu: more games"); }

    // The video is played to its end, then the boosted match is the reward.
    public void showVideo(int type, int delay)
    {
        Debug.Log("AMenu: rewarded video played");
        menuScreen.StartStronger();
    }
}
