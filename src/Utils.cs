/*
 * Keeps one scene-wide instance that counts app sessions and a daily streak in PlayerPrefs and
 * drives four social-platform buttons that unlock matching SkinItem rewards. Start fills the
 * static URL fields, counts a session and shows exactly one button, picked from the saved platform
 * name. Tapping a button starts a coroutine that tries the app link and falls back to the web page
 * if the app did not lose focus. The coroutine then unlocks the item and calls NextPlatformButton,
 * which picks the next button and reports the unlocked set to analytics. OnApplicationPause feeds
 * both the session counter, through pauseTime, and the coroutines, through the shared leftApp
 * flag.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Utils : MonoBehaviour
{
    public delegate void SessionEvent();

	/// <summary>
	/// Raised after every write to SessionCount, and after the streak has been updated, so
	/// listeners already see the new ConsecutiveDayCount.
	/// </summary>
	[field: NonSerialized]
	public static event SessionEvent OnSessionCountChanged;

    /// <summary>
    /// Persisted so the visible button survives restarts. It holds a SkinPlatform enum name as
    /// produced by ToString(), and is empty until first written, which Start treats as Youtube.
    /// </summary>
    public string CurrentPlatformButtonName
    {
        get
        {
            return PlayerPrefs.GetString("CurrentPlatformButtonName", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("CurrentPlatformButtonName", value);
        }
    }

    /// <summary>
    /// When true, ChangePlatformButton does nothing and NextPlatformButton switches from picking
    /// the first locked platform to plain rotation.
    /// </summary>
    public bool AllPlatformOpened
    {
        get
        {
            return ytItem.Opened && insItem.Opened && fbItem.Opened && twItem.Opened;
        }
    }

    /// <summary>
    /// The only platform button left active; every method that changes it hides all four first and
    /// then re-enables this one.
    /// </summary>
    private GameObject currentPlatformButton;

    public SkinItem fbItem;

    public SkinItem twItem;

    public SkinItem ytItem;

    public SkinItem insItem;

    public Button twitterButton;

    public Button facebookButton;

    public Button youtubeButton;

    public Button instagramButton;

    public GameObject gameAnalyticObject;

    public GameObject iapObjectContainer;

    /// <summary>
    /// Assigned by the first instance to run Awake; later instances destroy their own GameObject.
    /// </summary>
    public static Utils instance;

    /// <summary>
    /// All static URL fields stay null until Start runs, so reads made earlier return null.
    /// </summary>
    private static string storePageURL;
    private static string storePageURLRate;

    public static string StorePageURL
    {
        get { return Utils.storePageURL; }
    }

    public static string StorePageURLRate
    {
        get { return Utils.storePageURLRate; }
    }

    private static string facebookPageURL;
    private static string facebookAppURL;
    private static string twitterPageURL;
    private static string twitterAppURL;
    private static string youtubePageURL;
    private static string youtubeAppURL;
    private static string instagramPageURL;
    private static string instagramAppURL;

    public static string FacebookPageURL
    {
        get { return Utils.facebookPageURL; }
    }
    public static string FacebookAppURL
    {
        get { return Utils.facebookAppURL; }
    }
    public static string TwitterPageURL
    {
        get { return Utils.twitterPageURL; }
    }

    public static string TwitterAppURL
    {
        get { return Utils.twitterAppURL; }
    }

    public static string YoutubePageURL
    {
        get { return Utils.youtubePageURL; }
    }
    public static string YoutubeAppURL
    {
        get { return Utils.youtubeAppURL; }
    }
    public static string InstagramPageURL
    {
        get { return Utils.instagramPageURL; }
    }

    public static string InstagramAppURL
    {
        get { return Utils.instagramAppURL; }
    }

    /// <summary>
    /// Written when the app is paused and compared on resume to decide whether the absence counts
    /// as a new session.
    /// </summary>
    private DateTime pauseTime;

    /// <summary>
    /// Shared between OnApplicationPause, which sets it, and the open-page coroutines, which clear
    /// it before opening a link and test it afterwards.
    /// </summary>
    private bool leftApp;

    private string socialProperty;

    private bool facebookPageOppening;
    private bool twitterOppening;
    private bool youtubeOppening;
    private bool instagramOppening;

    /// <summary>
    /// Guards the resume path so a resume arriving before Start does not measure against an unset
    /// pauseTime.
    /// </summary>
    private bool started;

    private void Awake()
    {
        if (Utils.instance == null)
        {
            Utils.instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        // Runs on duplicates too, before their destruction takes effect.
        Application.targetFrameRate = 60;
    }

    private void Start()
    {
        Utils.facebookPageURL = "https://www.facebook.com/examplestudio/";
        Utils.twitterPageURL = "https://twitter.com/intent/follow?screen_name=examplestudio";
        Utils.youtubePageURL = "https://www.youtube.com/examplestudio";
        Utils.instagramPageURL = "https://www.instagram.com/example.studio";
        // The http form is exposed as StorePageURL and the market: scheme form as
        // StorePageURLRate; both are built from the running app's identifier.
        Utils.storePageURL = "http://play.google.com/store/apps/details?id=" + Application.identifier;
        Utils.storePageURLRate = "market://details?id=" + Application.identifier;
        Utils.facebookAppURL = "fb://page/FACEBOOK_PAGE_ID";
        Utils.twitterAppURL = "twitter://intent/follow?screen_name=examplestudio";
        Utils.youtubeAppURL = "https://youtube.com/examplestudio";
        Utils.instagramAppURL = "instagram://user?username=example.studio";

        started = true;

        // Every launch counts as one session; the setter also updates the daily streak and raises
        // OnSessionCountChanged.
        ++SessionCount;
        
        facebookButton.onClick.AddListener(OpenFacebookPage);
        twitterButton.onClick.AddListener(OpenTwitterPage);
        youtubeButton.onClick.AddListener(OpenYoutubePage);
        instagramButton.onClick.AddListener(OpenInstagramPage);
        
        // All four buttons are hidden first so exactly one is visible after the selection below.
        twitterButton.gameObject.SetActive(false);
        facebookButton.gameObject.SetActive(false);
        youtubeButton.gameObject.SetActive(false);
        instagramButton.gameObject.SetActive(false);
        
        // Saved "Instagram" shows the Instagram button and empty shows Youtube. Any name matching
        // none of the tests, including "Twitter", falls to the Twitter button.
        if (CurrentPlatformButtonName.Equals(SkinPlatform.Youtube.ToString()) || string.IsNullOrEmpty(CurrentPlatformButtonName))
            currentPlatformButton = youtubeButton.gameObject;
        else if (CurrentPlatformButtonName.Equals(SkinPlatform.Instagram.ToString()))
            currentPlatformButton = instagramButton.gameObject;
        else if (CurrentPlatformButtonName.Equals(SkinPlatform.Facebook.ToString()))
            currentPlatformButton = facebookButton.gameObject;
        else
            currentPlatformButton = twitterButton.gameObject;
        
        currentPlatformButton.gameObject.SetActive(true);
    }

    public int SessionCount
    {
        get
        {
            return PlayerPrefs.GetInt("AppSessionCount", 0);
        }
        private set
        {
			PlayerPrefs.SetInt("AppSessionCount", value);
            // Order matters: the count is stored first, then the streak, then listeners are told.
            CountConsecutiveDay();
            if (OnSessionCountChanged != null) OnSessionCountChanged();
        }
    }

    /// <summary>
    /// Days in a row with a session: a session on the same day keeps it, on the next day adds
    /// one, after a gap starts again at 1.
    /// </summary>
    public static int ConsecutiveDayCount
    {
        get { return PlayerPrefs.GetInt("ConsecutiveDayCount", 0); }
        private set { PlayerPrefs.SetInt("ConsecutiveDayCount", value); }
    }

    private static void CountConsecutiveDay()
    {
        // Converts the local date into a whole-day number, counting days from DateTime.MinValue.
        // The value stays well inside int range.
        int today = (int) (DateTime.Today.Ticks / TimeSpan.TicksPerDay);
        int lastDay = PlayerPrefs.GetInt("LastSessionDay", 0);
        // With lastDay 1000: today 1001 adds one, today 1000 leaves the streak, today 1005 resets
        // to 1. On first run lastDay is 0, so the streak becomes 1.
        if (today == lastDay + 1)
            ConsecutiveDayCount++;
        else if (today != lastDay)
            ConsecutiveDayCount = 1;
        PlayerPrefs.SetInt("LastSessionDay", today);
    }

    private void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            this.pauseTime = DateTime.Now;
            leftApp = true;
        }
        else
        {
            // Only an absence of at least 60 seconds counts as a new session. For example, a
            // 45-second switch to another app adds nothing.
            if (started)
            {
                if ((DateTime.Now - this.pauseTime).TotalSeconds >= 60)
                {
                    ++SessionCount;
                }
            }
        }
    }

    public void OpenFacebookPage()
    {
        // The flag blocks a second coroutine for the same platform while one is running. Analytics
        // events are only sent when the tap comes from the Menu screen.
        if (!facebookPageOppening)
        {
            if (UIScreenController.Instance.CurrentScreenType == UIScreenType.Menu)
            {
                AnalyticUtility.SendEvent(AnalyticUtility.MainMenuFacebook);
                AnalyticUtility.LogUI_ButtonEvent("MainMenu", "Facebook");
            }
            StartCoroutine(OpenFacebookPageRoutine());
        }
    }

    public void OpenTwitterPage()
    {
        if (!twitterOppening)
        {
            if (UIScreenController.Instance.CurrentScreenType == UIScreenType.Menu)
            {
                AnalyticUtility.SendEvent(AnalyticUtility.MainMenuTwitter);
                AnalyticUtility.LogUI_ButtonEvent("MainMenu", "Twitter");
            }
            StartCoroutine(OpenTwitterPageRoutine());
        }
    }

    public void OpenYoutubePage()
    {
        if (!youtubeOppening)
        {
            if (UIScreenController.Instance.CurrentScreenType == UIScreenType.Menu)
            {
                AnalyticUtility.SendEvent(AnalyticUtility.MainMenuYoutube);
                AnalyticUtility.LogUI_ButtonEvent("MainMenu", "Youtube");
            }
            StartCoroutine(OpenYoutubePageRoutine());
        }
    }

    public void OpenInstagramPage()
    {
        if (!instagramOppening)
        {
            if (UIScreenController.Instance.CurrentScreenType == UIScreenType.Menu)
            {
                AnalyticUtility.SendEvent(AnalyticUtility.MainMenuInstagram);
                AnalyticUtility.LogUI_ButtonEvent("MainMenu", "Instagram");
            }
            StartCoroutine(OpenInstagramPageRoutine());
        }
    }

    /// <summary>
    /// Advances one step in the cycle Youtube → Instagram → Facebook → Twitter → Youtube, but only
    /// if the current platform's item is already unlocked. If it is still locked, or the saved name
    /// is empty, the current button is simply shown again.
    /// </summary>
    public void ChangePlatformButton()
    {
        if (AllPlatformOpened)
            return;
        
        twitterButton.gameObject.SetActive(false);
        facebookButton.gameObject.SetActive(false);
        youtubeButton.gameObject.SetActive(false);
        instagramButton.gameObject.SetActive(false);
        
        // Example: saved "Youtube" with ytItem unlocked moves to Instagram; saved "Youtube" with
        // ytItem still locked keeps Youtube.
        if (ytItem.Opened && CurrentPlatformButtonName == SkinPlatform.Youtube.ToString())
        {
            CurrentPlatformButtonName = SkinPlatform.Instagram.ToString();
            currentPlatformButton = instagramButton.gameObject;
        }
        else if (insItem.Opened && CurrentPlatformButtonName == SkinPlatform.Instagram.ToString())
        {
            CurrentPlatformButtonName = SkinPlatform.Facebook.ToString();
            currentPlatformButton = facebookButton.gameObject;
        }
        else if (fbItem.Opened && CurrentPlatformButtonName == SkinPlatform.Facebook.ToString())
        {
            CurrentPlatformButtonName = SkinPlatform.Twitter.ToString();
            currentPlatformButton = twitterButton.gameObject;
        }
        else if (twItem.Opened && CurrentPlatformButtonName == SkinPlatform.Twitter.ToString())
        {
            CurrentPlatformButtonName = SkinPlatform.Youtube.ToString();
            currentPlatformButton = youtubeButton.gameObject;
        }
        
        currentPlatformButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides every button, then shows the next one and finally pushes the unlocked set to
    /// analytics.
    /// </summary>
    public void NextPlatformButton()
    {
        twitterButton.gameObject.SetActive(false);
        facebookButton.gameObject.SetActive(false);
        youtubeButton.gameObject.SetActive(false);
        instagramButton.gameObject.SetActive(false);

        // Once everything is unlocked, the buttons rotate in the same order as in
        // ChangePlatformButton. Any name other than the first three wraps back to Youtube.
        if (AllPlatformOpened)
        {
            if (CurrentPlatformButtonName.Equals(SkinPlatform.Youtube.ToString()))
            {
                CurrentPlatformButtonName = SkinPlatform.Instagram.ToString();
                currentPlatformButton = instagramButton.gameObject;
            }
            else if (CurrentPlatformButtonName.Equals(SkinPlatform.Instagram.ToString()))
            {
                CurrentPlatformButtonName = SkinPlatform.Facebook.ToString();
                currentPlatformButton = facebookButton.gameObject;
            }
            else if (CurrentPlatformButtonName.Equals(SkinPlatform.Facebook.ToString()))
            {
                CurrentPlatformButtonName = SkinPlatform.Twitter.ToString();
                currentPlatformButton = twitterButton.gameObject;
            }
            else
            {
                CurrentPlatformButtonName = SkinPlatform.Youtube.ToString();
                currentPlatformButton = youtubeButton.gameObject;
            }
        }
        else
        {
            // Otherwise the first locked platform is shown, in order Youtube, Instagram, Facebook,
            // Twitter. Example: with Youtube and Instagram unlocked, Facebook is chosen whatever
            // the saved name was.
            if (!IsPlatformPageOpened(SkinPlatform.Youtube))
            {
                CurrentPlatformButtonName = SkinPlatform.Youtube.ToString();
                currentPlatformButton = youtubeButton.gameObject;
            }
            else if (!IsPlatformPageOpened(SkinPlatform.Instagram))
            {
                CurrentPlatformButtonName = SkinPlatform.Instagram.ToString();
                currentPlatformButton = instagramButton.gameObject;
            }
            else if (!IsPlatformPageOpened(SkinPlatform.Facebook))
            {
                CurrentPlatformButtonName = SkinPlatform.Facebook.ToString();
                currentPlatformButton = facebookButton.gameObject;
            }
            else if (!IsPlatformPageOpened(SkinPlatform.Twitter))
            {
                CurrentPlatformButtonName = SkinPlatform.Twitter.ToString();
                currentPlatformButton = twitterButton.gameObject;
            }
            else
            {
                CurrentPlatformButtonName = SkinPlatform.Youtube.ToString();
                currentPlatformButton = youtubeButton.gameObject;
            }
        }

        currentPlatformButton.gameObject.SetActive(true);

        SetUserSocialProperty();
    }

    void SetUserSocialProperty()
    {
        // Builds the analytics value from one letter per unlocked platform, always in order F, T,
        // Y, I.
        socialProperty = string.Empty;

        // Example: Facebook and Youtube unlocked gives "FY"; none unlocked sends an empty string.
        // The all-unlocked branch gives the same "FTYI" the letters would produce.
        if (!AllPlatformOpened)
        {
            if (IsPlatformPageOpened(SkinPlatform.Facebook))
            {
                socialProperty += "F";
            }
            if (IsPlatformPageOpened(SkinPlatform.Twitter))
            {
                socialProperty += "T";
            }
            if (IsPlatformPageOpened(SkinPlatform.Youtube))
            {
                socialProperty += "Y";
            }
            if (IsPlatformPageOpened(SkinPlatform.Instagram))
            {
                socialProperty += "I";
            }
        }
        else
        {
            socialProperty = "FTYI";
        }

        AnalyticUtility.SetSocialProperty(socialProperty);
    }

    bool IsPlatformPageOpened(SkinPlatform platform)
    {
        // Maps each platform to its item's Opened flag; any other enum value counts as not opened.
        return platform == SkinPlatform.Facebook ? fbItem.Opened :
            (platform == SkinPlatform.Twitter ? twItem.Opened :
            (platform == SkinPlatform.Youtube ? ytItem.Opened :
            platform == SkinPlatform.Instagram ? insItem.Opened : false));
    }

    void OpenPlatformPage(SkinPlatform platform)
    {
        // Writes a key built from the enum name, for example "FacebookPageOpened", set to 1.
        PlayerPrefs.SetInt(string.Format("{0}PageOpened", platform), 1);
    }

    public IEnumerator OpenFacebookPageRoutine()
    {
        // Set before anything else so repeated taps are ignored while this coroutine runs; it is
        // cleared before the reward step.
        facebookPageOppening = true;
        // Cleared so that only a pause caused by the app link below counts as having left the app.
        leftApp = false;
        Application.OpenURL(Utils.facebookAppURL);
        // If the app link opened an external app, OnApplicationPause will have set leftApp during
        // this wait.
        yield return new WaitForSeconds(0.75f);
        // The web page is opened only when nothing took focus, meaning the app link did not open
        // anything.
        if (!leftApp)
        {
            Application.OpenURL(Utils.facebookPageURL);
            yield return new WaitForSeconds(0.1f);
        }
        else
        {
            leftApp = false;
        }
        facebookPageOppening = false;

        // The reward is granted once; if the item is already unlocked, no congrats screen is
        // shown. A null item skips the reward but the button still moves on.
        if (fbItem != null && !fbItem.Opened)
        {
            yield return new WaitForSeconds(0.1f);
            fbItem.OpenItem();

            UIScreenController.Instance.OpenCongratsScreen();
        }

        // Runs on every tap, rewarded or not, so the visible button always moves on after a visit.
        NextPlatformButton();
    }

    public IEnumerator OpenTwitterPageRoutine()
    {
        // Follows the same app-link-then-web fallback as the Facebook routine, with its own busy
        // flag and twItem as the reward.
        twitterOppening = true;
        leftApp = false;
        Application.OpenURL(Utils.twitterAppURL);
        yield return new WaitForSeconds(0.75f);
        if (!leftApp)
        {
            Application.OpenURL(Utils.twitterPageURL);
            yield return new WaitForSeconds(0.1f);
        }
        else
        {
            leftApp = false;
        }
        twitterOppening = false;

        if (twItem != null && !twItem.Opened)
        {
            yield return new WaitForSeconds(0.1f);
            twItem.OpenItem();

            UIScreenController.Instance.OpenCongratsScreen();
        }

        NextPlatformButton();
    }

    public IEnumerator OpenYoutubePageRoutine()
    {
        // Same sequence for Youtube; both of its links are https URLs, so the fallback step
        // depends only on whether focus was lost.
        youtubeOppening = true;
        leftApp = false;
        Application.OpenURL(Utils.youtubeAppURL);
        yield return new WaitForSeconds(0.75f);
        if (!leftApp)
        {
            Application.OpenURL(Utils.youtubePageURL);
            yield return new WaitForSeconds(0.1f);
        }
        else
        {
            leftApp = false;
        }
        youtubeOppening = false;

        if (ytItem != null && !ytItem.Opened)
        {
            yield return new WaitForSeconds(0.1f);
            ytItem.OpenItem();

            UIScreenController.Instance.OpenCongratsScreen();
        }

        NextPlatformButton();
    }

    public IEnumerator OpenInstagramPageRoutine()
    {
        // Same sequence for Instagram, rewarding insItem and then advancing the button through
        // NextPlatformButton.
        instagramOppening = true;
        leftApp = false;
        Application.OpenURL(Utils.instagramAppURL);
        yield return new WaitForSeconds(0.75f);
        if (!leftApp)
        {
            Application.OpenURL(Utils.instagramPageURL);
            yield return new WaitForSeconds(0.1f);
        }
        else
        {
            leftApp = false;
        }
        instagramOppening = false;

        if (insItem != null && !insItem.Opened)
        {
            yield return new WaitForSeconds(0.1f);
            insItem.OpenItem();

            UIScreenController.Instance.OpenCongratsScreen();
        }

        NextPlatformButton();
    }
}
