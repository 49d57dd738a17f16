/*
 * Drives the main menu: Start wires each button to a handler that logs analytics and then opens
 * another screen or starts a match, and hides several social controls when AMenu.off_ctr is false.
 * Each time the screen is shown, ShowScreen picks between a rate prompt and an interstitial, paced
 * by CanShowAd and its session counters, and chooses the play-button layout. The event toggle is
 * shared with GameManager through isEventPlayActive. EventCheck and the event button set it,
 * SetEventButtonImage mirrors it in sprites and animations, and StartGame, StartStronger and
 * StartWithEvent read it to choose the classic or event map. An OnGUI pass draws extra overlay
 * controls.
 */
using DalraVo.Achievement;
using DalraVo.Ranking;
using DalraVo.TransportLayer;
using DalraVo.Currency;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MenuScreen : UIScreen
{
    #region VARIABLES
    /// <summary>
    /// WaitForAd switches this group's interactable flag off for three seconds, which blocks every
    /// control under it while an interstitial opens.
    /// </summary>
    [Header("Screen Components")]
    public CanvasGroup canvasGroup;
    public RectTransform ScreenContainer;
    public GameObject GameName;

    // New Button Position
    public GameObject PlayButtonNormal;
    public GameObject PlayButtonMultiple;

    #region MenuComponents
    public Animator MenuAnimator;
    public Button playButton;
    public Button playSmallButton;
    public InputField nameField;
    public Button skinsButton;
    public Button achievementButton;
    [Space(10)]
    public GameObject achievementNotifyHover;
    public Image achievementNotifyIconImage;
    public Sprite achievementNotifyIcon;
    public Sprite badgeNotifyIcon;
    [Space(10)]
    public Button LeaderboardButton;
    public Button ShareButton;
    public GameObject TutorialHolder;
    public Button TutorialBigButton;
    public Button TutorialSmallButton;
    public Button RateButton;
    public Button NoAds;
    public Button RestoreIAP;
    public GameObject CrossPromo;
    [Space]
    public GameObject SocialMediaButtons;
    public Button CurrencyPanel;
    public Image strongerButtonLabel;
    /// <summary>
    /// Start picks index 0 when GameManager.AdDeviceCheck returns false and index 1 otherwise, so
    /// the array needs at least two sprites.
    /// </summary>
    public Sprite[] strongerButtonLabels;

    public Button EventButton;
    /// <summary>
    /// Indexed by SetEventButtonImage: 0 and 1 are the Halloween on and off sprites, 2 and 3 the
    /// Winter ones, so four entries are required.
    /// </summary>
    public Sprite[] toggleImages;
    /// <summary>
    /// Turned on only when the Winter event is toggled on and off when it is toggled off; the
    /// Halloween branches leave it as it is.
    /// </summary>
    public GameObject EventParticle;

    /// <summary>
    /// Faded toward a target color by StartBackgroundLoading through LoadingBackgroundAlphaChange.
    /// </summary>
    [Space(10)]
    public Image LoadingBackground;
    #endregion
    #endregion
    #region UNITY_METHODS
    /// <summary>
    /// The session subscription resets the ad pacing counter whenever the session count changes,
    /// and -1 makes the first CanShowAd call take its reset branch.
    /// </summary>
    private void Awake()
    {
        TutorialBigButton.gameObject.SetActive(true);

        //Event Based particles are disabled first 
        EventParticle.SetActive(false);
        Utils.OnSessionCountChanged += HandleSessionChange;
        intCurrentSessionIndex = -1;
    }

    /// <summary>
    /// Paired with the removal in OnDisable, so EventCheck only runs while the menu is enabled; a
    /// banner is requested from AMenu on every enable.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        ClownEvents.onSpecialEvent += EventCheck;
        AMenu.mInstance.showBanner(1, 0);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        ClownEvents.onSpecialEvent -= EventCheck;
    }

    private void Start()
    {

        MenuAnimator.Play("MenuIdle", -1, 0f);
        // The event button is hidden and the flag cleared before CheckEvent, so both stay that way
        // unless EventCheck turns them on. It is already subscribed, because Unity runs OnEnable
        // before Start.
        EventButton.gameObject.SetActive(false);
        GameManager.Instance.isEventPlayActive = false;
        ClownEvents.Instance.CheckEvent();


        if (!GameManager.Instance.AdDeviceCheck())
        {
            strongerButtonLabel.sprite = strongerButtonLabels[0];
        }
        else
        {
            strongerButtonLabel.sprite = strongerButtonLabels[1];
        }

        // Both play buttons log the same analytics and go through StartGame, so they share its
        // tutorial check.
        playButton.onClick.AddListener(() =>
        {
            AnalyticUtility.SendEvent(AnalyticUtility.MainMenuPlay);
            AnalyticUtility.LogUI_ButtonEvent("MainMenu", "Play");
            StartGame();
        });
        playSmallButton.onClick.AddListener(() =>
        {
            AnalyticUtility.SendEvent(AnalyticUtility.MainMenuPlay);
            AnalyticUtility.LogUI_ButtonEvent("MainMenu", "Play");
            StartGame();
        });
        // Flips the shared event flag that StartGame and StartStronger read, then refreshes the
        // button sprite and menu animation to match.
        EventButton.onClick.AddListener(() =>
        {

            if (GameManager.Instance.isEventPlayActive == true)
            {

                GameManager.Instance.isEventPlayActive = false;
            }
            else
            {

                GameManager.Instance.isEventPlayActive = true;
            }
            SetEventButtonImage();
        });

        skinsButton.onClick.AddListener(OpenSkinsScreen);
        LeaderboardButton.onClick.AddListener(ShowLeaderboard);
        achievementButton.onClick.AddListener(OpenAchievementScreen);
        CurrencyPanel.onClick.AddListener(OpenAchievementScreen);
        ShareButton.onClick.AddListener(ShareGame);
        TutorialBigButton.onClick.AddListener(HandleTutorialButton);
        TutorialSmallButton.onClick.AddListener(HandleTutorialButton);
        // The rate handler is bound to RatePopup.Instance as it exists at Start, so that instance
        // must already be set up by then.
        RateButton.onClick.AddListener(RatePopup.Instance.ShowPopup);
        NoAds.onClick.AddListener(Handle_NoAdsButton);
        RestoreIAP.onClick.AddListener(Handle_RestorePurchaseButton);
        nameField.onValueChanged.AddListener(NameValueChanged);


        // With AMenu.off_ctr false, the Rankings and SocialMediaButtons children are also found by
        // name under the rate button's parent and hidden, so they must exist there.
        if (!AMenu.off_ctr)
        {
            RateButton.gameObject.SetActive(false);
            nameField.gameObject.SetActive(false);
            ShareButton.gameObject.SetActive(false);
            LeaderboardButton.gameObject.SetActive(false);
            RateButton.transform.parent.FindChild("Rankings").gameObject.SetActive(false);
            RateButton.transform.parent.FindChild("SocialMediaButtons").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Writes every keystroke of the name field straight to Values.Instance.PlayerName, with no
    /// trimming or empty check.
    /// </summary>
    public void NameValueChanged(string value)
    {
        Values.Instance.PlayerName = value;
    }

    // Event Button Toggle Function
    private void SetEventButtonImage()
    {
        // Only HalloweenEvent and WinterEvent have sprites and animations. With any other
        // CurrentEvent name neither branch matches, and the button and animator are left
        // unchanged. CurrentEvent must be non-null here.
        if (GameManager.Instance.isEventPlayActive == true)
        {

            if (ClownEvents.Instance.CurrentEvent.EventName.Equals("HalloweenEvent"))
            {
                EventButton.GetComponent<Image>().sprite = toggleImages[0];
                MenuAnimator.Play("MenuHalloween", -1, 0f);
            }
            else if (ClownEvents.Instance.CurrentEvent.EventName.Equals("WinterEvent"))
            {
                EventButton.GetComponent<Image>().sprite = toggleImages[2];
                MenuAnimator.Play("MenuWinter", -1, 0f);
                EventParticle.SetActive(true);
            }

        }
        else
        {
            if (ClownEvents.Instance.CurrentEvent.EventName.Equals("HalloweenEvent"))
            {
                EventButton.GetComponent<Image>().sprite = toggleImages[1];
                MenuAnimator.Play("MenuHalloweenClose", -1, 0f);
            }
            else if (ClownEvents.Instance.CurrentEvent.EventName.Equals("WinterEvent"))
            {
                EventButton.GetComponent<Image>().sprite = toggleImages[3];
                MenuAnimator.Play("MenuWinterClose", -1, 0f);
                EventParticle.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Setting -1 makes the next CanShowAd call take its first-call branch, so pacing restarts with
    /// each new session.
    /// </summary>
    private void HandleSessionChange()
    {
        intCurrentSessionIndex = -1;
    }

    protected override void ShowScreen()
    {
        base.ShowScreen();

        GameManager.Instance.isGameStarted = false;

        // Paired with the removal in HideScreen, so unlock events refresh the notification badge
        // only while the menu is visible.
        AchievementSystem.OnAchievementUnlocked += Handle_AchievementUnlock;

        // Show RateUs Popup
        if (Utils.ConsecutiveDayCount >= 2 && GameManager.Instance.firstGamePlayed == true && RatePopup.instance.CanShowRate())
        {
            // When the rate popup is shown, the else-if below is skipped. No interstitial is
            // attempted and CanShowAd is not called, which leaves the pacing counters untouched on
            // this visit.
            RatePopup.Instance.ShowPopup();
        }

        else if (GameManager.Instance.GameFlag == true && CanShowAd(ScoreManager.LastSurviveTime))
        {
            // Because && short-circuits, CanShowAd only runs, and its countdown only moves, when
            // GameFlag is set. GameFlag is cleared only after CanShowAd returns true, so a refused
            // visit leaves it set for the next one.
            GameManager.Instance.GameFlag = false;

            // Input is blocked for three seconds only when an interstitial is already loaded;
            // ShowInterstitialAd is requested in either case.
            if (TransportLayer.AdManager.IsInterstitialReady(AdUtilities.InterstitalAdUnitId))
            {
                StartCoroutine(WaitForAd());
            }

            TransportLayer.AdManager.ShowInterstitialAd(AdUtilities.InterstitalAdUnitId);
        }

        if (!DataManager.NotificationInitializedFirstTime)
        {
            // The flag is stored before the inner check, so notification setup is tried on the
            // first menu visit only; if AMenu.off_ctr is false then, later visits do not retry it.
            DataManager.NotificationInitializedFirstTime = true;
            if (!TransportLayer.NotificationManager.IsInitialized() && AMenu.off_ctr)
            {
                TransportLayer.Instance.InitializeNotificationManager();
            }
        }


        // Check if there is rewarded ad button to determine how to modify main menu layout
        if (AdUtilities.HasRewardedVideo())
        {
            PlayButtonMultiple.SetActive(true);
            PlayButtonNormal.SetActive(false);
        }
        else
        {
            PlayButtonMultiple.SetActive(false);
            PlayButtonNormal.SetActive(true);
        }

        // This override runs after the rewarded-video choice, so with AMenu.off_ctr false the
        // multiple layout wins regardless of ad availability.
        if (!AMenu.off_ctr)
        {
            PlayButtonMultiple.SetActive(true);
            PlayButtonNormal.SetActive(false);
        }

        SetAchievementButtonStatus();
    }

    protected override void HideScreen()
    {
        base.HideScreen();

        AchievementSystem.OnAchievementUnlocked -= Handle_AchievementUnlock;
    }

    /// <summary>
    /// Ignores the achievement details and only recomputes the notification state.
    /// </summary>
    private void Handle_AchievementUnlock(string name, string description, int reward)
    {
        SetAchievementButtonStatus();
    }

    /// <summary>
    /// intCurrentSessionIndex indexes showGaps in the remote interstitial config, with -1 meaning
    /// reset. intWaitSessionInterval counts the calls left before the gap test passes.
    /// backIsStarted is the fade flag shared by StartBackgroundLoading and
    /// LoadingBackgroundAlphaChange.
    /// </summary>
    private int intCurrentSessionIndex;
    private int intWaitSessionInterval;
    private bool backIsStarted;
    /// <summary>
    /// Interstitial pacing, called on a menu visit after a match. The first call after a reset
    /// always returns true and waits one match. Later calls count down a gap. When the gap is used
    /// up, enough time has passed since the last ad, the game lasted long enough and an ad is ready,
    /// the index moves round showGaps and the next wait becomes that gap + 1. Example: showGaps
    /// {2,3} with index 0 moves to index 1 and sets a wait of 4, so the next three matches return
    /// false.
    /// </summary>
    private bool CanShowAd(float gameLength)
    {
        if (intCurrentSessionIndex == -1)
        {
            intCurrentSessionIndex = 0;
            intWaitSessionInterval = 1;
            return true;
        }
        else
        {
            // Each call decrements first, so a wait of 4 passes the gap test on the fourth call. A
            // call that fails the other conditions still decrements, leaving the value at or below
            // zero until they hold.
            intWaitSessionInterval--;
            if (intWaitSessionInterval <= 0 && Time.time - AdUtilities.LastAdShowTime >= RemoteSettingsUtility.Instance.GeneralConfig.gameConfig.interstitialConfig.minShowTime && gameLength >= RemoteSettingsUtility.Instance.GeneralConfig.gameConfig.interstitialConfig.minPlayTime && TransportLayer.AdManager.IsInterstitialReady(AdUtilities.InterstitalAdUnitId))
            { 
                intCurrentSessionIndex++;
                // The modulo wraps the index back to 0 after the last gap, so showGaps must be
                // non-empty.
                intCurrentSessionIndex %= RemoteSettingsUtility.Instance.GeneralConfig.gameConfig.interstitialConfig.showGaps.Length;
                intWaitSessionInterval = RemoteSettingsUtility.Instance.GeneralConfig.gameConfig.interstitialConfig.showGaps[intCurrentSessionIndex] + 1;
                return true;
            }

        }
        return false;
    }

    private void Handle_NoAdsButton()
    {
        AnalyticUtility.SendEvent(AnalyticUtility.MainMenuNoAds);
        AnalyticUtility.LogUI_ButtonEvent("MainMenu", "NoAds");
    }

    private void Handle_RestorePurchaseButton()
    {
        AnalyticUtility.SendEvent(AnalyticUtility.MainMenuRestoreIAP);
        AnalyticUtility.LogUI_ButtonEvent("MainMenu", "RestoreIAP");
    }

    private void SetAchievementButtonStatus()
    {
        bool showNotification;

        // A badge that the total star currency can open takes precedence over collectible
        // achievement rewards; both use the same image with a different sprite.
        if (RankingManager.Instance.CanOpenABadge(CurrencyManager.Instance.StarCurrency.TotalAmount))
        {
            showNotification = true;
            achievementNotifyIconImage.sprite = badgeNotifyIcon;
        }
        else if (AchievementSystem.Instance.CanCollectAnyReward())
        {
            showNotification = true;
            achievementNotifyIconImage.sprite = achievementNotifyIcon;
        }
        else
        {
            showNotification = false;
        }

        achievementNotifyIconImage.gameObject.SetActive(showNotification);
        achievementNotifyHover.SetActive(showNotification);
    }

    private void OpenAchievementScreen()
    {
        AnalyticUtility.SendEvent(AnalyticUtility.MainMenuAchievement);
        AnalyticUtility.LogUI_ButtonEvent("MainMenu", "Achievement");
        UIScreenController.Instance.OpenAchievementScreen();
    }

    private void HandleTutorialButton()
    {
        AnalyticUtility.SendEvent(AnalyticUtility.MainMenuTutorial);
        AnalyticUtility.LogUI_ButtonEvent("MainMenu", "Tutorial");
        // Set to 0 here, whereas StartGame and StartWithEvent set 1 before opening the same
        // screen.
        TutorialScreen.from = 0;
        UIScreenController.Instance.OpenTutorialScreen();
    }

    private void OpenSkinsScreen()
    {
        AnalyticUtility.SendEvent(AnalyticUtility.MainMenuSkins);
        AnalyticUtility.LogUI_ButtonEvent("MainMenu", "Skins");
        UIScreenController.Instance.OpenSkinsScreen();
    }

    private void ShowLeaderboard()
    {
        AnalyticUtility.SendEvent(AnalyticUtility.MainMenuLeaderboard);
        AnalyticUtility.LogUI_ButtonEvent("MainMenu", "Leaderboard");
        SocialPlatformUtilities.ShowLeaderboard();
    }

    public void ShareGame()
    {
        AnalyticUtility.SendEvent(AnalyticUtility.MainMenuShareGame);
        AnalyticUtility.LogUI_ButtonEvent("MainMenu", "ShareGameLink");

        AppTrackingAnalyticUtility.SharePlatformEvent();

        TransportLayer.ShareMediaManager.NativeShare("Share...", "Best battle royale game on the market! Join #mobgio " + Utils.StorePageURL, null);
    }

    public void StartGame()
    {
        // Until TutorialScreen.TutorialShowed is set, pressing play opens the tutorial instead of
        // starting a match.
        if (!TutorialScreen.TutorialShowed)
        {
            TutorialScreen.from = 1;
            UIScreenController.Instance.OpenTutorialScreen();
        }
        else
        {
            if (GameManager.Instance.isEventPlayActive == false)
            {

                GameManager.Instance.StartGame(GameMode.ClosingBorder, false, MapType.Classic);
                AnalyticUtility.SendEvent("Season_Classic");
                AnalyticUtility.LogUI_ButtonEvent("Season", "Classic");

            }
            else
            {

                // StartWithEvent checks the tutorial flag again and picks the map; the analytics
                // name concatenates the event object's ToString.
                StartWithEvent(ClownEvents.Instance.CurrentEvent);
                AnalyticUtility.SendEvent("Season_" + ClownEvents.Instance.CurrentEvent);
                AnalyticUtility.LogUI_ButtonEvent("Season", ClownEvents.Instance.CurrentEvent.ToString());
            }
        }
    }

    public void StartStronger()
    {
        // Routes like StartGame but passes true as the second StartGame argument. The classic path
        // here does not check TutorialShowed, while the event path still does through
        // StartWithEvent.
        if (GameManager.Instance.isEventPlayActive == false)
        {

            GameManager.Instance.StartGame(GameMode.ClosingBorder, true, MapType.Classic);
            AnalyticUtility.SendEvent("Season_Classic");
            AnalyticUtility.LogUI_ButtonEvent("Season", "Classic");

        }
        else
        {

            StartWithEvent(ClownEvents.Instance.CurrentEvent, true);
            AnalyticUtility.SendEvent("Season_" + ClownEvents.Instance.CurrentEvent);
            AnalyticUtility.LogUI_ButtonEvent("Season", ClownEvents.Instance.CurrentEvent.ToString());
        }
    }

    /// <summary>
    /// WaitForSecondsRealtime keeps counting even when Time.timeScale is 0, so controls come back
    /// after three wall-clock seconds.
    /// </summary>
    IEnumerator WaitForAd()
    {
        canvasGroup.interactable = false;
        yield return new WaitForSecondsRealtime(3f);
        canvasGroup.interactable = true;
    }

    IEnumerator LoadingBackgroundAlphaChange(Color target)
    {
        // WaitUntil runs this predicate once per frame, and each frame moves the color by 5 ×
        // deltaTime of the remaining gap. At 60 fps that is about 8%, so fading alpha from 0
        // toward 1 gives 1 − 0.92^n after n frames. That first reaches 0.99 at n = 56, roughly
        // 0.93 seconds.
        yield return new WaitUntil(() =>
        {
            LoadingBackground.color = Color.Lerp(LoadingBackground.color, target, 5 * Time.deltaTime);

            // Stops when alpha is within 0.01 of 1 or 0, or when backIsStarted is cleared. Lerp
            // alone approaches the target without ever settling on it, so the color snaps to it.
            if (LoadingBackground.color.a >= 0.99f || LoadingBackground.color.a <= 0.01f || !backIsStarted)
            {
                LoadingBackground.color = target;
                return true;
            }

            return false;
        });
        // Clears the flag when the fade ends, so the next StartBackgroundLoading call starts a
        // normal fade.
        backIsStarted = false;
    }

    public void StartBackgroundLoading(Color target)
    {
        // A call with no fade running sets the flag and fades normally. A call during a fade
        // clears it instead, so on the next frame the running coroutine and the new one both see
        // the cleared flag, snap to their targets and end.
        if (!backIsStarted)
        {
            backIsStarted = true;
        }
        else
        {
            backIsStarted = false;
        }
        StartCoroutine(LoadingBackgroundAlphaChange(target));
    }
    private void EventCheck(SpecialEvent _event)
    {
        Debug.Log(string.Format("<color=yellow>{0}</color>", ClownEvents.Instance.CurrentEvent.EventName));
        // An event whose name equals MapType.Classic's name counts as no event, so the button is
        // hidden and the flag cleared. Any other name shows the button and turns event play on by
        // default.
        if (!_event.EventName.Equals(MapType.Classic.ToString()))
        {
            EventButton.gameObject.SetActive(true);
            GameManager.Instance.isEventPlayActive = true;
        }
        else
        {
            EventButton.gameObject.SetActive(false);
            GameManager.Instance.isEventPlayActive = false;
        }
        SetEventButtonImage();
    }
    public void StartWithEvent(SpecialEvent _event, bool isStronger = false)
    {
        // 만약 튜토리얼을 보았다면 이벤트 게임을 시작하고, 보지 않았다면 튜토리얼을 본다.
        if (TutorialScreen.TutorialShowed)
        {
            // Only these three names have play counters; other events start without one. The
            // counters use the _event argument, while the map type below comes from
            // ClownEvents.Instance.CurrentEvent.
            switch (_event.EventName)
            {
                case "EasterEvent":
                    ScoreManager.PlayEasterXTimes++;
                    break;
                case "HalloweenEvent":
                    ScoreManager.PlayHalloweenXTimes++;
                    break;
                case "WinterEvent":
                    ScoreManager.PlayWinterXTimes++;
                    break;
            }
            GameManager.Instance.EventPlay = true;
            GameManager.Instance.StartGame(GameMode.ClosingBorder, isStronger, MapGenerator.Instance.GetMapType(ClownEvents.Instance.CurrentEvent.EventName));
        }

        else
        {
            TutorialScreen.from = 1;
            UIScreenController.Instance.OpenTutorialScreen();
        }

    }

    private void OnGUI()
    {
        GUIStyle labelStyle = new GUIStyle();
        labelStyle.fontSize = 30;
        labelStyle.normal.textColor = Color.white;


        // Draws a fixed text label near the top-left corner with a 30-pixel white font.
        GUI.Label(new Rect(30, 5, 200, 30), "客服邮箱：support@helpdesk.example", labelStyle);

        // The button appears only after the static download finishes, and its texture is taken
        // once and cached. Position and size scale with the screen: at 1920×1080 the square sits
        // at x 1728, y 540 with 115.2-pixel sides.
        if (BtnMoreGame2Www.isDone)
        {
            if (BtnMoreGame2Texture == null) BtnMoreGame2Texture = BtnMoreGame2Www.texture;
            GUI.color = Color.white;
            float _pos_x = 0.900f * Screen.width;
            float _pos_y = 0.500f * Screen.height;
            float _width = 0.06f * Screen.width;
            if (GUI.Button(new Rect(_pos_x, _pos_y, _width, _width), BtnMoreGame2Texture, AMenu.Bg3DMsy))
            {
                AMenu.mInstance.showMoreGame2();
            }
        }
    }

    public void Update()
    {
        // Unity also reports the Android back button as Escape, so both open AMenu's exit prompt.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AMenu.mInstance.showExit();
        }
    }

    /// <summary>
    /// Static, so the download from StreamingAssets starts once when the class's statics are
    /// initialized and is shared by every MenuScreen; OnGUI polls isDone.
    /// </summary>
    public static WWW BtnMoreGame2Www = new WWW(Application.streamingAssetsPath + "/icon_more_game2.png");
    public static Texture2D BtnMoreGame2Texture = null;
    #endregion
}
