using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// from is 0 when opened from the menu and 1 when opened by a play button, whose match starts
/// after OK.
/// </summary>
public class TutorialScreen : UIScreen
{
    public static int from;

    public static bool TutorialShowed
    {
        get => PlayerPrefs.GetInt("TutorialShowed", 0) == 1;
        set => PlayerPrefs.SetInt("TutorialShowed", value ? 1 : 0);
    }

    public Button OkButton;

    private void Awake()
    {
        OkButton.onClick.AddListener(HandleOkButton);
    }

    private void HandleOkButton()
    {
        TutorialShowed = true;
        if (from == 1)
        {
            UIScreenController.Instance.menuScreen.StartGame();
        }
        else
        {
            UIScreenController.Instance.OpenMenuScreen();
        }
    }
}
