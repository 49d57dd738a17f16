using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every screen: shown while its GameObject is active. The optional back button opens the
/// menu.
/// </summary>
public class UIScreen : MonoBehaviour
{
    public Button BackButton;

    protected virtual void OnEnable()
    {
        ShowScreen();
    }

    protected virtual void OnDisable()
    {
        HideScreen();
    }

    protected virtual void ShowScreen()
    {
        if (BackButton != null)
        {
            BackButton.onClick.RemoveListener(HandleBackButton);
            BackButton.onClick.AddListener(HandleBackButton);
        }
    }

    protected virtual void HideScreen()
    {
    }

    private void HandleBackButton()
    {
        UIScreenController.Instance.OpenMenuScreen();
    }
}
