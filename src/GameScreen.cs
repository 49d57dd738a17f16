using TMPro;
using UnityEngine.UI;

public class GameScreen : UIScreen
{
    public TextMeshProUGUI AliveCountText;
    public Slider AreaIndicator;

    protected override void ShowScreen()
    {
        base.ShowScreen();
        GameManager.Instance.FireOnGameStart();
    }

    public void SetAliveCount(int count)
    {
        AliveCountText.text = count.ToString();
    }

    /// <summary>
    /// The living area's side as a percentage of the map's.
    /// </summary>
    public void SetAreaIndicatorPergentage(float percentage)
    {
        AreaIndicator.maxValue = 100;
        AreaIndicator.value = percentage;
    }
}
