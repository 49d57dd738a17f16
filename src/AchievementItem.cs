/*
 * Fills one row of the achievement list. Show copies an AchievementData into the image,
 * description, level, reward and progress widgets, and reads the current progress from
 * ScoreManager or the star currency depending on the achievement type. The collect button asks
 * AchievementSystem to collect the reward. On success it plays the flying star on the achievement
 * screen, then either re-shows the row with the next achievement of the same type or hides the row
 * if there is none. Refresh re-runs Show with the stored data, and a flag that OnDisable clears
 * guards the level-change animation.
 */
using DalraVo.Achievement;
using DalraVo.Currency;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AchievementItem : MonoBehaviour
{
	[Header("Visual Components")]
	public Image AchievementImage;
	public TextMeshProUGUI LevelText;
	public TextMeshProUGUI DescriptionText;
	public TextMeshProUGUI RewardText;

	[Header("Progress")]
	public Slider ProgressBar;
	public TextMeshProUGUI RatioText;
	public Image StarImage;

	[Header("Collecting")]
	public Button CollectButton;
	public TextMeshProUGUI CollectButtonText;

	private Animator LevelTextAnimator;
	private AchievementType achievementType;
	private AchievementData data;
	private const bool PROGRESS_ENABLED = true;
	private bool isAnimationPlaying = false; //Prevents playing animation more than once at a time

	public AchievementType AchievementType { get { return achievementType; } }

	/// <summary>
	/// Reused colour whose alpha SetCollectStatus changes before assigning it to the button text;
	/// Color is a struct, so the assignment copies it.
	/// </summary>
	private Color white = Color.white;
	/// <summary>
	/// Cached yield instruction, so each animation run does not allocate a new one.
	/// </summary>
	private WaitForEndOfFrame wfef = new WaitForEndOfFrame();

	private void Awake()
	{
		// LevelText must carry an Animator, because NewAchievementAnimation plays on it without a
		// null check.
		LevelTextAnimator = LevelText.GetComponent<Animator>();
		CollectButton.onClick.AddListener(Handle_CollectButtonClick);
	}

	private void OnDisable()
	{
		ResetAnim();
	}

	/// <summary>
	/// Collects reward of this achievement. Chains next one after collecting.
	/// </summary>
	private void Handle_CollectButtonClick()
	{
		// CollectAchievement returns whether the reward was collected; on false the row stays as
		// it is.
		if (AchievementSystem.Instance.CollectAchievement(achievementType, data.Id))
		{
			//Play flying star effect
			UIScreenController.Instance.achievementScreen.PlayCollectedStarAnim(StarImage.rectTransform.position, data.Reward);

			//Chain next achievement
			AchievementData chainedAchievementData = AchievementSystem.Instance.GetNextAchievementDataForType(achievementType);
			// A null result means this type has no further achievement, so the row is hidden.
			if (chainedAchievementData != null)
			{
				//Show new item instead
				Show(chainedAchievementData, true);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Shows the achievement item
	/// </summary>
	/// <param name="data">Data</param>
	/// <param name="isCollected">Is the achievement collected for the first time (new immediately earned)</param>
	public void Show(AchievementData data, bool isCollected = false)
	{
		// Stays 0 for types without a branch below, so their bar shows 0 of the target.
		float currentValue = 0;

		this.data = data;
		achievementType = data.Type;

		AchievementImage.sprite = data.Visual;
		DescriptionText.text = data.Description;
		if (!AMenu.off_ctr)
		{
			DescriptionText.autoSizeTextContainer = true;
		}
		ProgressBar.maxValue = data.TargetPoint;
		ProgressBar.value = currentValue;
		LevelText.text = (data.Level + 1).ToString();

		// The flag keeps a second coroutine from restarting the level animation while one is still
		// running.
		if (isCollected && !isAnimationPlaying)
			StartCoroutine(NewAchievementAnimation());

		SetCollectStatus();

		// An already collected achievement shows a full bar with empty ratio and reward text, and
		// skips the progress lookup.
		if (data.GetAchievementStatus() == AchievementStatus.Unlocked && data.IsRewardCollected())
		{
			ProgressBar.value = ProgressBar.maxValue;
			RatioText.text = string.Empty;
			RewardText.text = string.Empty;
			StarImage.enabled = true;
			return;
		}

		// Best kill count and best victory time have no running total, so they show no ratio, and
		// their bar is full or empty depending on CanCollectReward.
		bool achievementRatioEnabled = true;

		if (achievementType == AchievementType.TotalPlayTime)
		{
			// The play time is divided by 60 and truncated, e.g. 150 gives 2.
			currentValue = (int)(ScoreManager.TotalPlayTime / 60f);
		}
		else if (achievementType == AchievementType.BestKillCount)
		{
			achievementRatioEnabled = false;
		}
		else if (achievementType == AchievementType.BestVictoryTime)
		{
			achievementRatioEnabled = false;
		}
		else if (achievementType == AchievementType.SecondPlace)
		{
			currentValue = ScoreManager.SecondPlaceCount;
		}
		else if (achievementType == AchievementType.ThirdPlace)
		{
			currentValue = ScoreManager.ThirdPlaceCount;
		}
		else if (achievementType == AchievementType.TotalStarCount)
		{
			currentValue = CurrencyManager.Instance.StarCurrency.TotalAmount;
		}
		else if (achievementType == AchievementType.TotalVictories)
		{
			currentValue = ScoreManager.TotalVictories;
		}
		else if (achievementType == AchievementType.TotalKillCount)
		{
			currentValue = ScoreManager.TotalKillCount;
		}
		else if (achievementType == AchievementType.PlayEasterEvent)
		{
			currentValue = ScoreManager.PlayEasterXTimes;
		}
		else if (achievementType == AchievementType.TotalEasterEgg)
		{
			currentValue = ScoreManager.TotalCollectedEggCount;
		}
		else if (achievementType == AchievementType.TotalGoldenEgg)
		{
			currentValue = ScoreManager.TotalCollectedGoldenEggCount;
		}
		else if (achievementType == AchievementType.TotalCandyCount)
		{
			currentValue = ScoreManager.TotalCollectedHalloweenCandyCount;
		}
		else if (achievementType == AchievementType.TotalZombieKillCount)
		{
			currentValue = ScoreManager.TotalZombieKillCount;
		}
		else if (achievementType == AchievementType.TotalYetiCatch)
		{
			currentValue = ScoreManager.TotalYetiCatch;
		}
		else if (achievementType == AchievementType.TotalVictoriesOnSnow)
		{
			currentValue = ScoreManager.TotalVictoriesOnSnow;
		}
		else if (achievementType == AchievementType.CollectWinterSkin)
		{
			currentValue = ScoreManager.TotalSeasonSkinCount;
		}

		RewardText.text = string.Format("{0} star{1}", data.Reward, data.Reward == 1 ? string.Empty : "s");
		RewardText.text = string.Format("{0}颗星", data.Reward);
		if (achievementRatioEnabled)
		{
			ProgressBar.value = currentValue; //Triggers event!
			// Uses the bar's value rather than currentValue, so a value above the target shows
			// clamped by the Slider, e.g. 12 of 10 reads 10/10.
			RatioText.text = string.Format("{0}/{1}", ProgressBar.value, ProgressBar.maxValue);
		}
		else
		{
			if (data.CanCollectReward())
				ProgressBar.value = ProgressBar.maxValue;
			else
				ProgressBar.value = 0;

			RatioText.text = string.Empty;
		}
	}

	private void SetCollectStatus()
	{
		// A collectable reward gets an enabled button, opaque text and a visible star; otherwise
		// the text is dimmed to 0.75 alpha and the star is hidden.
		if (data.CanCollectReward())
		{
			CollectButton.interactable = true;
			white.a = 1;

			StarImage.enabled = true;
		}
		else
		{
			CollectButton.interactable = false;
			white.a = 0.75f;

			StarImage.enabled = false;
		}

		CollectButtonText.color = white;
	}

	public void Refresh()
	{
		// Nothing to redraw before the first Show call.
		if (data != null)
		{
			Show(data);
		}
	}

	private IEnumerator NewAchievementAnimation()
	{
		isAnimationPlaying = true;
		LevelTextAnimator.Play("LevelChangeAnim", -1, 0);

		//Clear after length
		yield return wfef;
		// Waiting one frame first lets the Animator enter the state started by Play, so the length
		// read here belongs to that state.
		yield return new WaitForSeconds(LevelTextAnimator.GetCurrentAnimatorStateInfo(0).length);
		isAnimationPlaying = false;
	}

	/// <summary>
	/// Resets animation data
	/// </summary>
	private void ResetAnim()
	{
		// Restores the font size and colour that the level animation may have changed, because
		// disabling the object stops the coroutine and the animation part-way through.
		const int LEVEL_FONT_SIZE = 36;

		LevelText.fontSize = LEVEL_FONT_SIZE;
		LevelText.color = new Color(0.105882f, 0.156862f, 0.188235f, 1f);

		isAnimationPlaying = false;
	}
}
