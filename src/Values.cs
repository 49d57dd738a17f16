using UnityEngine;

/// <summary>
/// Scene-wide tuning values of a match. Sizes are in world units; MinShrinkSize is a half size.
/// </summary>
public class Values : MonoBehaviour
{
    private static Values instance;
    public static Values Instance => instance;

    public int GridSize = 40;
    public float MapSize = 50;
    public int AiCount = 9;
    public float MinShrinkSize = 2;
    public float ShrinkDuration = 90;
    public float ShrinkTime = 15;
    public float ShrinkWaitTime = 5;
    public int StartStrongerPowerUpCount = 1;
    public int BunnyCount = 3;
    public int ZombieCount = 3;
    public int CandyBagCount = 3;
    public string PlayerName = "Player";

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
}
