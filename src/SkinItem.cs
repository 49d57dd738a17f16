using UnityEngine;

/// <summary>
/// A skin opened by a social page visit (RequiredPlayDays 0) or after a number of play days.
/// Its opened state is kept in PlayerPrefs under the object's name.
/// </summary>
public class SkinItem : MonoBehaviour
{
    public int RequiredPlayDays;

    public bool Opened
    {
        get => PlayerPrefs.GetInt("SkinOpened_" + name, 0) == 1;
        private set => PlayerPrefs.SetInt("SkinOpened_" + name, value ? 1 : 0);
    }

    public void OpenItem()
    {
        Opened = true;
        SkinCollection.Instance.IndexList.Add(SkinCollection.Instance.Items.IndexOf(this));
    }
}
