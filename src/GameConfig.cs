/*
 * Serializable holder of the interstitial pacing, which GeneralGameConfig fills from JSON through
 * JsonUtility.
 */
using System;

[Serializable]
public class GameConfig
{
    public InterstitialConfig interstitialConfig = new InterstitialConfig();
}
