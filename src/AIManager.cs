using UnityEngine;

/// <summary>
/// Pool of the bots. While a match runs, a bot outside the living area is eliminated.
/// </summary>
public class AIManager : BasePool<AIManager>
{
    public int aiCountOnField;

    public override void Spawn(int count)
    {
        base.Spawn(count);
        aiCountOnField += count;
        GameManager.Instance.PlayerCount += count;
    }

    public override void ReturnItem(GameObject item)
    {
        base.ReturnItem(item);
        aiCountOnField--;
    }

    private void Update()
    {
        if (!GameManager.Instance.isGameStarted)
        {
            return;
        }

        foreach (GameObject bot in items)
        {
            if (bot.activeSelf && !GameManager.Instance.IsPositionInsideOfArea(bot.transform.position))
            {
                ReturnItem(bot);
                GameManager.Instance.PlayerCount--;
            }
        }
    }
}
