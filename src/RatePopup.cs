/*
 * Rate prompt. Awake hides the popup and wires both buttons. Callers ask CanShowRate, then call
 * ShowPopup, which marks this session as shown. Rate now opens the store rating link and saves
 * Rated in PlayerPrefs, after which CanShowRate stays false in later sessions. Later only hides
 * the popup, and since shownThisSession is a plain field, the prompt can be offered again next
 * session.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lives on an always active object and shows its Popup child; offered once a session until rated.
/// </summary>
public class RatePopup : MonoBehaviour
{
    public static RatePopup instance;
    public static RatePopup Instance => instance;

    public GameObject Popup;
    public Button RateNowButton;
    public Button LaterButton;

    private bool shownThisSession;

    private bool Rated
    {
        // Stored as the int 1 or 0, because PlayerPrefs has no bool type.
        get => PlayerPrefs.GetInt("Rated", 0) == 1;
        set => PlayerPrefs.SetInt("Rated", value ? 1 : 0);
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        Popup.SetActive(false);
        RateNowButton.onClick.AddListener(HandleRateNowButton);
        LaterButton.onClick.AddListener(HandleLaterButton);
    }

    public bool CanShowRate()
    {
        return !Rated && !shownThisSession;
    }

    public void ShowPopup()
    {
        shownThisSession = true;
        Popup.SetActive(true);
    }

    private void HandleRateNowButton()
    {
        Application.OpenURL(Utils.StorePageURLRate);
        Rated = true;
        Popup.SetActive(false);
    }

    private void HandleLaterButton()
    {
        Popup.SetActive(false);
    }
}
