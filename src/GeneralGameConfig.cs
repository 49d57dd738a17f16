using System;
using UnityEngine;

/// <summary>
/// Game settings that remote settings may replace; ConfigKey names the remote value.
/// </summary>
[Serializable]
public class GeneralGameConfig
{
    public string ConfigKey = "GeneralGameConfig";
    public GameConfig gameConfig = new GameConfig();

    public void LoadGameConfig(string json)
    {
        JsonUtility.FromJsonOverwrite(json, this);
    }
}
