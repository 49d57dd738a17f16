using System;

/// <summary>
/// Interstitial pacing: seconds since the last ad, seconds the match lasted, and the matches
/// to skip between ads, taken in turn.
/// </summary>
[Serializable]
public class InterstitialConfig
{
    public float minShowTime = 30;
    public float minPlayTime = 20;
    public int[] showGaps = { 1, 2 };
}
