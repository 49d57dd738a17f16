/*
 * Switches the UI by activating one screen GameObject at a time. UIScreen runs ShowScreen from
 * OnEnable and HideScreen from OnDisable, so activation is what sets a screen up. On Start, the
 * first screen is shown only while the tutorial has not been marked as seen; otherwise the menu
 * opens. Every Open method goes through OpenScreen, which also hides the first screen, because
 * that screen is never recorded as current. The congrats screen is toggled on its own and does not
 * replace the current screen.
 */
using UnityEngine;

/// <summary>
/// Shows one screen at a time; the congrats popup opens over the current one.
/// </summary>
public class UIScreenController : MonoBehaviour
{
    private static UIScreenController instance;
    public static UIScreenController Instance => instance;

    public FirstScreen firstScreen;
    public MenuScreen menuScreen;
    public GameScreen gameScreen;
    public LoadingScreen loadingScreen;
    public ResultScreen resultScreen;
    public TutorialScreen tutorialScreen;
    public AchievementScreen achievementScreen;
    public UIScreen skinsScreen;
    public CongratsScreen congratsScreen;

    /// <summary>
    /// Reads Menu, the enum's first value, until the first OpenScreen call, including while the
    /// first screen is up.
    /// </summary>
    public UIScreenType CurrentScreenType { get; private set; }
    private UIScreen currentScreen;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
        if (!TutorialScreen.TutorialShowed)
        {
            firstScreen.gameObject.SetActive(true);
        }
        else
        {
            OpenMenuScreen();
        }
    }

    public void OpenMenuScreen() { OpenScreen(menuScreen, UIScreenType.Menu); }
    public void OpenGameScreen() { OpenScreen(gameScreen, UIScreenType.Game); }
    public void OpenLoadingScreen() { OpenScreen(loadingScreen, UIScreenType.Loading); }
    public void OpenResultScreen() { OpenScreen(resultScreen, UIScreenType.Result); }
    public void OpenTutorialScreen() { OpenScreen(tutorialScreen, UIScreenType.Tutorial); }
    public void OpenAchievementScreen() { OpenScreen(achievementScreen, UIScreenType.Achievement); }
    public void OpenSkinsScreen() { OpenScreen(skinsScreen, UIScreenType.Skins); }

    /// <summary>
    /// Shown again when already open, so it lists the skins opened since.
    /// </summary>
    public void OpenCongratsScreen()
    {
        // Deactivating first makes the following SetActive(true) fire OnEnable again, which it
        // would not do on an object that is already active.
        congratsScreen.gameObject.SetActive(false);
        congratsScreen.gameObject.SetActive(true);
    }

    private void OpenScreen(UIScreen screen, UIScreenType type)
    {
        firstScreen.gameObject.SetActive(false);
        if (currentScreen != null)
        {
            // The old screen is deactivated before the new one is activated, so its OnDisable runs
            // first. Reopening the current screen deactivates and reactivates it, which reruns
            // ShowScreen.
            currentScreen.gameObject.SetActive(false);
        }

        currentScreen = screen;
        CurrentScreenType = type;
        screen.gameObject.SetActive(true);
    }
}
