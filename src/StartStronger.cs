/*
 * Backs the start-stronger button: a click stores the linked MenuScreen in AMenu.menuScreen and
 * asks AMenu to show a video. While enabled, it also listens for rewarded-video results tagged
 * with the StartStronger name. A REWARD result starts a stronger match, and any other result
 * starts an ordinary one.
 */
using DalraVo.TransportLayer;
using UnityEngine;
using UnityEngine.UI;

public class StartStronger : MonoBehaviour
{
    public MenuScreen menuScreen;
    public Button playStrongerButton;

    private void Awake()
    {
        playStrongerButton.onClick.AddListener(() => {
            AMenu.menuScreen = menuScreen;
            AMenu.mInstance.showVideo(4, 0);
        });
    }

    private void OnEnable()
    {
        TransportLayer.AdManager.OnRewardedVideoShowEvent += AdManager_OnRewardedAdResult;
    }

    private void OnDisable()
    {
        TransportLayer.AdManager.OnRewardedVideoShowEvent -= AdManager_OnRewardedAdResult;
    }

    private void AdManager_OnRewardedAdResult(string adUnitId, string from, AdResult result)
    {
        // Results from other rewarded placements are ignored, and only the REWARD outcome raises
        // the total start-stronger count.
        if (from.Equals(AdUtilities.RewardedAd.StartStronger.ToString()))
        {
            if (result == AdResult.REWARD)
            {
                AnalyticUtility.SendEvent("AD_StartStronger");
                AnalyticUtility.LogUI_PopupEvent("AD_StartStronger", string.Empty);
                menuScreen.StartStronger();
                DataManager.TotalStartStrongerCount++;
            }
            else
            {
                menuScreen.StartGame();
            }
        }
    }

    private void HandlePlayStrongerWithAd()
    {
        AnalyticUtility.SendEvent(AnalyticUtility.MainMenuStartStronger);
        AnalyticUtility.LogUI_ButtonEvent("MainMenu", "StartStronger");

        // Falls back to StartGame when no rewarded video is available; otherwise the request
        // carries the StartStronger tag that the result handler matches.
        if (AdUtilities.HasRewardedVideo())
        {
            TransportLayer.AdManager.ShowRewardedVideo(AdUtilities.RewardedAdUnitId, AdUtilities.RewardedAd.StartStronger.ToString());
        }
        else
        {
            menuScreen.StartGame();
        }
    }
}
