/*
 * Scene singleton holding the skin list. GetSelectedSkin indexes it with the saved SelectedSkin
 * number, which defaults to the first skin.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinStoreManager : MonoBehaviour
{
    private static SkinStoreManager instance;
    public static SkinStoreManager Instance => instance;

    public List<SkinSprites> Skins;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public SkinSprites GetSelectedSkin()
    {
        return Skins[PlayerPrefs.GetInt("SelectedSkin", 0)];
    }
}
