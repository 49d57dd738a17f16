/*
 * Runs one player's match. Initialize places the character, applies its looks and resets the
 * last-match counters and the timer. While the match runs, Update checks each frame whether the
 * character has left GameManager's area, which eliminates it, or is the only player left, which
 * wins. Both outcomes go through EndMatch, which records the results and shows them.
 */
using System;
using DalraVo.Currency;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player of a match. It is eliminated outside the living area and wins as the last one left.
/// </summary>
public class PlayerCharacter : MonoBehaviour
{
    public TextMeshProUGUI NameText;
    public SpriteRenderer Body;
    public Image Badge;

    public bool IsAlive { get; private set; }

    private bool inMatch;
    private float startTime;

    public void Initialize(Vector2 position, string playerName, SkinSprites skin, Sprite badge)
    {
        transform.position = position;
        NameText.text = playerName;
        Body.sprite = skin.body;
        Badge.sprite = badge;

        ScoreManager.LastKill = 0;
        ScoreManager.LastPowerUpCount = 0;
        startTime = Time.time;
        IsAlive = true;
        inMatch = true;
    }

    public void GetAllPowerUps(int count)
    {
        // Adds count once per enum value. With the four PowerUpType values and a count of 2,
        // LastPowerUpCount rises by 8.
        foreach (PowerUpType type in Enum.GetValues(typeof(PowerUpType)))
        {
            ScoreManager.LastPowerUpCount += count;
            Debug.LogFormat("Power-up {0} x{1}", type, count);
        }
    }

    private void Update()
    {
        if (!inMatch || !GameManager.Instance.isGameStarted)
        {
            return;
        }

        if (!GameManager.Instance.IsPositionInsideOfArea(transform.position))
        {
            IsAlive = false;
            // The rank is taken before the decrement: with 5 players left, the eliminated player
            // gets #5 and the count drops to 4.
            EndMatch(GameManager.Instance.PlayerCount);
            GameManager.Instance.PlayerCount--;
        }
        else if (GameManager.Instance.PlayerCount == 1)
        {
            GameManager.Instance.FireConfetti();
            CurrencyManager.Instance.StarCurrency.Earn(1);
            EndMatch(1);
        }
    }

    private void EndMatch(int rank)
    {
        // Clearing inMatch makes Update return early from the next frame on, so a match ends only
        // once.
        inMatch = false;
        ScoreManager.LastRank = rank;
        ScoreManager.LastSurviveTime = Time.time - startTime;
        GameManager.Instance.GameFlag = true;
        GameManager.Instance.UpdateScoreData();
        GameManager.Instance.ShowResult();
    }
}
