using System.Linq;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Popup naming the skins just opened (SkinCollection.IndexList); closing it clears the list.
/// </summary>
public class CongratsScreen : UIScreen
{
    public TextMeshProUGUI SkinNamesText;
    public Button CloseButton;

    private void Awake()
    {
        CloseButton.onClick.AddListener(HandleCloseButton);
    }

    protected override void ShowScreen()
    {
        base.ShowScreen();
        SkinNamesText.text = string.Join(", ", SkinCollection.Instance.IndexList.Select(i => SkinCollection.Instance.Items[i].name));
    }

    private void HandleCloseButton()
    {
        SkinCollection.Instance.IndexList.Clear();
        gameObject.SetActive(false);
    }
}
