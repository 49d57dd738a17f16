/*
 * Each time it is shown, fills the rank, kill and survive-time texts from ScoreManager's
 * last-match values. Continue clears the confetti and finishes the game.
 */
using TMPro;
using UnityEngine.UI;

public class ResultScreen : UIScreen
{
    public TextMeshProUGUI RankText;
    public TextMeshProUGUI KillText;
    public TextMeshProUGUI SurviveTimeText;
    public Button ContinueButton;

    private void Awake()
    {
        ContinueButton.onClick.AddListener(HandleContinueButton);
    }

    protected override void ShowScreen()
    {
        base.ShowScreen();
        RankText.text = "#" + ScoreManager.LastRank;
        KillText.text = ScoreManager.LastKill.ToString();
        // The "0" format rounds to whole seconds; for example, 12.6 shows as "13s".
        SurviveTimeText.text = string.Format("{0:0}s", ScoreManager.LastSurviveTime);
    }

    private void HandleContinueButton()
    {
        GameManager.Instance.ResetConfetti();
        GameManager.Instance.FinishGame();
    }
}
