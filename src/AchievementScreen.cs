/*
 * Refreshes the achievement list and the star total each time the screen opens. When a reward is
 * collected, it flies a star from the item to the total and then updates the total and every item.
 * Item i is shown for the AchievementType with value i, so Items must follow the enum's order.
 */
using System.Collections;
using System.Collections.Generic;
using DalraVo.Achievement;
using DalraVo.Currency;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists one item per AchievementType, in the enum's order, each at its next level (the last
/// level once the chain is done), and the star total.
/// </summary>
public class AchievementScreen : UIScreen
{
    public List<AchievementItem> Items;
    public TextMeshProUGUI StarTotalText;
    public Image FlyingStar;

    protected override void ShowScreen()
    {
        base.ShowScreen();
        FlyingStar.gameObject.SetActive(false);
        StarTotalText.text = CurrencyManager.Instance.StarCurrency.TotalAmount.ToString();
        for (int i = 0; i < Items.Count; i++)
        {
            AchievementType type = (AchievementType) i;
            Items[i].gameObject.SetActive(true);
            // When every level of the type is collected, the next level is null, so the last level
            // of that type is shown instead.
            Items[i].Show(AchievementSystem.Instance.GetNextAchievementDataForType(type) ?? AchievementSystem.Instance.Achievements.FindLast(a => a.Type == type));
        }
    }

    public void PlayCollectedStarAnim(Vector3 from, int reward)
    {
        StartCoroutine(CollectedStarAnim(from));
    }

    private IEnumerator CollectedStarAnim(Vector3 from)
    {
        FlyingStar.gameObject.SetActive(true);
        // t grows by twice the frame time each frame, so the flight takes about half a second.
        for (float t = 0; t < 1; t += Time.deltaTime * 2)
        {
            FlyingStar.rectTransform.position = Vector3.Lerp(from, StarTotalText.rectTransform.position, t);
            yield return null;
        }

        FlyingStar.gameObject.SetActive(false);
        StarTotalText.text = CurrencyManager.Instance.StarCurrency.TotalAmount.ToString();
        foreach (AchievementItem item in Items)
        {
            item.Refresh();
        }
    }
}
