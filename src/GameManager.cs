/*
 * Coordinates a match session: Awake sets up ad unit IDs, analytics hooks and map rendering, Start
 * checks persisted score totals against achievements, and each round then goes through StartGame.
 * StartGame clears pooled actors and asks the map generator for a map; its completion callback
 * spawns AI and event actors and, in ClosingBorder mode, starts the Shrink coroutine that narrows
 * the playable square until one player is left. Other code reads the shrinking square through
 * IsPositionInsideOfArea and the area properties, and UpdateScoreData folds a finished round's
 * ScoreManager values into the saved totals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DalraVo.Achievement;
using DalraVo.Currency;
using DalraVo.Ranking;
using DalraVo.TransportLayer;
using UnityEngine;


public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Shared instance set by the first GameManager to run Awake; later copies destroy their
    /// GameObject.
    /// </summary>
    private static GameManager instance;
    public static GameManager Instance => instance;

    public const string IdleMeleeWeaponTag = "IdleMeleeWeapon";
    public const string IdleRangeWeaponTag = "IdleRangeWeapon";
    public const string HealthBoxTag = "HealthBox";
    public const string AmmoBoxTag = "AmmoBox";
    public const string PowerUpBoxTag = "PowerUpBox";
    public const string TreeTag = "Tree";
    public const string SmallTreeTag = "SmallTree";
    public const string WallTag = "Wall";
    public const string HidingTag = "Hiding";
    public const string EggTag = "Egg";
    public const string GoldenEggTag = "GoldenEgg";
    public const string HalloweenCandyTag = "HalloweenCandy";

    public SpriteRenderer MapSprite;
    public ClosingArea closingArea;
    public PlayerCharacter playerCharacter;

    public GameObject Confetti;

    public static event GameActions OnGameStart;
    /// <summary>
    /// Raises OnGameStart; the null check avoids a NullReferenceException when no handler is
    /// subscribed.
    /// </summary>
    public void FireOnGameStart()
    {
        if (OnGameStart != null) 
            OnGameStart();
    }

    public static event GameActions OnGameEnd;
    
    [HideInInspector] public bool EventPlay;

    /// <summary>
    /// Half-width of the live square, written each frame by Shrink; a full 100-unit map gives 50.
    /// </summary>
    public float CurrentLivingAreaSize
    {
        get { return currentLivingAreaSize; }
        set { currentLivingAreaSize = value; }
    }

    /// <summary>
    /// Full side length of the playable square centered on the origin; it starts at
    /// Values.Instance.MapSize and is twice the half-width while Shrink runs.
    /// </summary>
    public float CurrentAreaSize
    {
        get { return currentAreaSize; }
    }

    /// <summary>
    /// Fighters still in play: the AI count reported by AIManager plus one while the player is
    /// alive, so 5 AIs and a dead player give 5.
    /// </summary>
    public int characterCountOnField
    {
        get { return (AIManager.Instance.aiCountOnField + ((playerCharacter.IsAlive) ? 1 : 0)); }
    }

    [HideInInspector] public bool GameFlag = false;
    [HideInInspector] public bool startStrongerFlag = false;
    private float currentLivingAreaSize;

    public List<MeleeWeaponData> MeleeWeapons;
    public List<RangeWeaponData> RangeWeapons;
    private float halfSizeOfMap;
    private float currentAreaSize;
    private Coroutine shrinkRoutine;
    private GameMode mode;
    public GameMode Mode => mode;
    [HideInInspector] public bool screenshotTaken;

    private int playerCount;

    public int PlayerCount
    {
        get => playerCount;
        // Setting the count also pushes it to the game screen's alive counter, so writes need
        // UIScreenController.Instance to exist.
        set
        {
            playerCount = value;
            UIScreenController.Instance.gameScreen.SetAliveCount(value);
        }
    }
    
    private int powerUpCount;
    /// <summary>
    /// Number of PowerUpType enum names, set once in Awake; an enum with five members gives 5.
    /// </summary>
    public int PowerUpCount
    {
        get => powerUpCount;
        private set => powerUpCount = value;
    }

    [HideInInspector] public bool firstGamePlayed;
    
    private Coroutine SessionLengthCalculatorRoutine;
    /// <summary>
    /// Stored in PlayerPrefs as 0 or 1 with a default of 0, so a fresh install reads false until
    /// Start grants the one-time star balance.
    /// </summary>
    public bool InitializedForCurrency
    {
        get => PlayerPrefs.GetInt("InitializedForCurrency", 0) == 1;
        set => PlayerPrefs.SetInt("InitializedForCurrency", value ? 1 : 0);
    }
    
    /// <summary>
    /// Stored flag that defaults to 1, so event play counts as active until something writes false.
    /// </summary>
    public bool isEventPlayActive
    {
        get => PlayerPrefs.GetInt("isEventPlayActive", 1) == 1;
        set => PlayerPrefs.SetInt("isEventPlayActive", value ? 1 : 0);
    }

    /// <summary>
    /// Delegate type for OnGameStart and OnGameEnd; handlers take no arguments.
    /// </summary>
    public delegate void GameActions();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        
        // Uses the first rewarded and interstitial unit from the ad configuration, so each list
        // needs at least one entry.
        AdUtilities.RewardedAdUnitId = TransportLayer.MoPubAdManagerConfig.RewardedAdUnits[0].id;
        AdUtilities.InterstitalAdUnitId = TransportLayer.MoPubAdManagerConfig.InterstitialAdUnits[0].id;

        
        TransportLayer.AdManager.OnInterstitialShowEvent += AdUtilities.HandleInterstitialAdShow;
        TransportLayer.AdManager.OnRewardedVideoShowEvent += AdUtilities.HandleRewardedAdShow;
        
        // App-tracking initialization sends the session event, and each session count change
        // reports active days and restarts the minute counter.
        TransportLayer.AppTrackingManager.OnInitialized += HandleAppTrackingInitialize;
        Utils.OnSessionCountChanged += HandleSessionChange;

        
        // The null check keeps Awake from starting a second minute counter; HandleSessionChange
        // restarts it only once it exists.
        if (SessionLengthCalculatorRoutine == null)
        {
            SessionLengthCalculatorRoutine = StartCoroutine(SessionLengthCalculator());
        }

        Application.targetFrameRate = 60;

        // Scales the map sprite to half the grid size on every axis; GridSize 20 gives a scale of
        // 10.
        MapSprite.transform.localScale = Vector3.one * Values.Instance.GridSize / 2;

        // MapSize is cast to int before the integer division, so the repeat count rounds down:
        // MapSize 50 gives 50 / 4 = 12, times 3 = 36 repeats on each axis.
        MapSprite.material.SetInt("RepeatX", ((int) Values.Instance.MapSize / 4) * 3);
        MapSprite.material.SetInt("RepeatY", ((int) Values.Instance.MapSize / 4) * 3);

        // Cached half-width used by GetRandomPosition, Shrink and ResetBorder; it stays fixed
        // while currentAreaSize shrinks.
        halfSizeOfMap = Values.Instance.MapSize / 2f;

        currentAreaSize = Values.Instance.MapSize;

        PowerUpCount = Enum.GetNames(typeof(PowerUpType)).Length;

    }


    [HideInInspector]public bool isBackgroundGameActive = false;
    [HideInInspector] public bool isGameStarted = false;
    [HideInInspector] public bool isMenuGameSeqActive;
    [HideInInspector] public bool isMapCreationActive;
    

    // Start is called before the first frame update
    private void Start()
    {
        // Notification setup runs only when DataManager reports a first-time initialization, the
        // manager is not yet running and AMenu.off_ctr is set.
        if (DataManager.NotificationInitializedFirstTime)
        {
            if (!TransportLayer.NotificationManager.IsInitialized() && AMenu.off_ctr)
            {
                TransportLayer.Instance.InitializeNotificationManager();
            }
        }
        
        // Skin checks run before the congratulations decision; a non-empty IndexList opens that
        // screen.
        SkinCollection.Instance.DailyPlayCalculation();
        SkinCollection.Instance.CheckItems();

        if (SkinCollection.Instance.IndexList.Count > 0)
        {
            UIScreenController.Instance.OpenCongratsScreen();
        }

        // Re-checks each listed achievement against stored totals at launch; play time is divided
        // by 60 and truncated, so 125 becomes 2.
        AchievementSystem.Instance.CheckAchievement(AchievementType.TotalPlayTime, (int) (ScoreManager.TotalPlayTime / 60f));
        AchievementSystem.Instance.CheckAchievement(AchievementType.TotalStarCount, CurrencyManager.Instance.StarCurrency.TotalAmount);
        AchievementSystem.Instance.CheckAchievement(AchievementType.TotalVictories, ScoreManager.TotalVictories);
        AchievementSystem.Instance.CheckAchievement(AchievementType.BestKillCount, ScoreManager.BestKill);
        AchievementSystem.Instance.CheckAchievement(AchievementType.BestVictoryTime, (int) ScoreManager.BestVictoryTime);
        AchievementSystem.Instance.CheckAchievement(AchievementType.SecondPlace, ScoreManager.SecondPlaceCount);
        AchievementSystem.Instance.CheckAchievement(AchievementType.ThirdPlace, ScoreManager.ThirdPlaceCount);
        AchievementSystem.Instance.CheckAchievement(AchievementType.TotalKillCount, ScoreManager.TotalKillCount);

        // One-time grant of stars equal to the stored victory count; the persisted flag stops it
        // repeating on later launches.
        if (!InitializedForCurrency)
        {
            CurrencyManager.Instance.StarCurrency.Earn(ScoreManager.TotalVictories);
            InitializedForCurrency = true;
        }
    }

    /// <summary>
    /// Starts a round with the selected skin. The shrink check reads the previous mode, so it has
    /// to run before mode is replaced, and pooled actors are returned before the new map is built
    /// so nothing from the last round remains.
    /// </summary>
    public void StartGame(GameMode gameMode, bool isStartStronger, MapType mapType = MapType.Classic)
    {
        if (PatrollingCamera.Instance.isPatrolling)
        {
            PatrollingCamera.Instance.StopCamPatrol();
        }
        
        firstGamePlayed = true;
        DataManager.TotalPlayCount++;
        AppTrackingAnalyticUtility.TotalPlayCountEvent(DataManager.TotalPlayCount);
        isBackgroundGameActive = false;
        isGameStarted = true;
        if (mode == GameMode.ClosingBorder && shrinkRoutine != null)
        {
            StopCoroutine(shrinkRoutine);
            shrinkRoutine = null;
        }

        mode = gameMode;
        
        startStrongerFlag = isStartStronger;
        // Clears a try-skin left by the other overload so LastProcess4Start uses the selected
        // skin.
        isTrySkin = false;
        
        UIScreenController.Instance.OpenLoadingScreen();

        AIManager.Instance.ReturnAll();
        ZombieManager.Instance.ReturnAll();
        ChickenManager.Instance.ReturnAll();
        BunnyManager.Instance.ReturnAll();
        CandyBagManager.Instance.ReturnAll();
        YetiManager.Instance.ReturnAll();
        CandyPool.Instance.ReturnAll();
        
        // Spawning, the shrink start and ad requests happen in this callback, only after the map
        // exists; PlayerCount is reset to 1 first.
        MapGenerator.Instance.CreateMap(mapType, () =>
        {
            PlayerCount = 1;
            // Both branches spawn the same AI and event actors; only ClosingBorder also starts
            // Shrink, keeping its handle so the next StartGame can stop it.
            if (mode == GameMode.ClosingBorder)
            {
                AIManager.Instance.Spawn(Values.Instance.AiCount);
                Spawn4Event(mapType.ToString());
                shrinkRoutine = StartCoroutine(Shrink());
            }
            else
            {
                AIManager.Instance.Spawn(Values.Instance.AiCount);
                Spawn4Event(mapType.ToString());
            }

            TransportLayer.AdManager.RequestRewardedVideo(AdUtilities.RewardedAdUnitId);
            TransportLayer.AdManager.RequestInterstitialAd(AdUtilities.InterstitalAdUnitId);
            
        });

    }

    private bool isTrySkin = false;
    private SkinSprites trySkin;
    /// <summary>
    /// Same sequence as the other overload, but it stores trySkin and sets isTrySkin so
    /// LastProcess4Start dresses the player in that skin instead of the selected one.
    /// </summary>
    public void StartGame(GameMode gameMode, bool isStartStronger, SkinSprites trySkin, MapType mapType = MapType.Classic)
    {
        if (PatrollingCamera.Instance.isPatrolling)
        {
            PatrollingCamera.Instance.StopCamPatrol();
        }
        
        firstGamePlayed = true;
        DataManager.TotalPlayCount++;
        AppTrackingAnalyticUtility.TotalPlayCountEvent(DataManager.TotalPlayCount);
        isBackgroundGameActive = false;
        isGameStarted = true;
        if (mode == GameMode.ClosingBorder)
        {
            StopCoroutine(shrinkRoutine);
            shrinkRoutine = null;
        }

        mode = gameMode;
        
        startStrongerFlag = isStartStronger;
        isTrySkin = true;
        this.trySkin = trySkin;
        
        UIScreenController.Instance.OpenLoadingScreen();

        AIManager.Instance.ReturnAll();
        ZombieManager.Instance.ReturnAll();
        ChickenManager.Instance.ReturnAll();
        BunnyManager.Instance.ReturnAll();
        CandyBagManager.Instance.ReturnAll();
        YetiManager.Instance.ReturnAll();
        CandyPool.Instance.ReturnAll();

        MapGenerator.Instance.CreateMap(mapType, () =>
        {
            PlayerCount = 1;
            if (mode == GameMode.ClosingBorder)
            {
                AIManager.Instance.Spawn(Values.Instance.AiCount);
                Spawn4Event(mapType.ToString());
                shrinkRoutine = StartCoroutine(Shrink());
            }
            else
            {
                AIManager.Instance.Spawn(Values.Instance.AiCount);
                Spawn4Event(mapType.ToString());
            }
            
            TransportLayer.AdManager.RequestRewardedVideo(AdUtilities.RewardedAdUnitId);
            TransportLayer.AdManager.RequestInterstitialAd(AdUtilities.InterstitalAdUnitId);
        });

    }

    /// <summary>
    /// Places the player at a random point at least 4 units inside the map edge, using the try-skin
    /// when isTrySkin is set, then grants the start-stronger power-ups and clears the flag so the
    /// bonus does not carry into the next round.
    /// </summary>
    public void LastProcess4Start()
    {
        if (!isTrySkin)
        {
            playerCharacter.Initialize(GetRandomPosition(4), Values.Instance.PlayerName,
                SkinStoreManager.Instance.GetSelectedSkin(), RankingManager.CurrentRank.rankBadge);
        }
        else
        {
            playerCharacter.Initialize(GetRandomPosition(4), Values.Instance.PlayerName,
                trySkin, RankingManager.CurrentRank.rankBadge);
        }

        if (startStrongerFlag)
        {
            playerCharacter.GetAllPowerUps(Values.Instance.StartStrongerPowerUpCount);
            startStrongerFlag = false;
        }
    }

    public void FinishGame()
    {
        UIScreenController.Instance.OpenMenuScreen();

        AMenu.mInstance.showInterstitial(5, 0);
    }

    /// <summary>
    /// The result screen opens first, so OnGameEnd handlers run with it already active.
    /// </summary>
    public void ShowResult()
    {
        UIScreenController.Instance.OpenResultScreen();

        if (OnGameEnd != null) OnGameEnd();
    }

    /// <summary>
    /// Linear search by type: the first matching entry wins and a new MeleeWeaponData is built from
    /// it. An unknown type falls back to entry 0, and an empty list throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public MeleeWeaponData GetMeleeWeapon(MeleeWeaponType type)
    {
        for(int i = 0; i < MeleeWeapons.Count; i++)
        {
            if (MeleeWeapons[i].type == type)
            {
                return new MeleeWeaponData(MeleeWeapons[i]);
            }
        }

        return new MeleeWeaponData(MeleeWeapons[0]);
    }

    /// <summary>
    /// Same lookup and fallback as GetMeleeWeapon, for range weapons.
    /// </summary>
    public RangeWeaponData GetRangeWeapon(RangeWeaponType type)
    {
        for(int i = 0; i < RangeWeapons.Count; i++)
        {
            if (RangeWeapons[i].type == type)
            {
                return new RangeWeaponData(RangeWeapons[i]);
            }
        }

        return new RangeWeaponData(RangeWeapons[0]);
    }

    /// <summary>
    /// Picks x and y independently inside the full map square, inset by distanceFromEdge on each
    /// side; with MapSize 100 and a distance of 4 both coordinates fall in [-46, 46]. It ignores
    /// the current shrinking area.
    /// </summary>
    public Vector2 GetRandomPosition(float distanceFromEdge = 0)
    {
        return new Vector2(UnityEngine.Random.Range(-halfSizeOfMap + distanceFromEdge, halfSizeOfMap - distanceFromEdge), UnityEngine.Random.Range(-halfSizeOfMap + distanceFromEdge, halfSizeOfMap - distanceFromEdge));
    }

    /// <summary>
    /// Fixed value of 0.01, independent of map size or current area.
    /// </summary>
    public float GetShrinkAmount()
    {
        return 1 / 100f;
    }

    /// <summary>
    /// Strict bounds on a square centered at the origin with side currentAreaSize, ignoring z; with
    /// a side of 40, x = 19.9 is inside but x = 20 is not.
    /// </summary>
    public bool IsPositionInsideOfArea(Vector3 position)
    {
        return position.x > -currentAreaSize / 2 && position.x < currentAreaSize / 2 && position.y > -currentAreaSize / 2 && position.y < currentAreaSize / 2;
    }

    /// <summary>
    /// shrinkAmount is a per-frame step at 60 fps, and each frame scales it by 60 * deltaTime, so
    /// the half-width drops by (half - MinShrinkSize) / ShrinkDuration per second at any frame
    /// rate. MapSize 100, MinShrinkSize 10 and ShrinkDuration 20 give a step of 40 / 1200 ≈ 0.033,
    /// about 0.067 per frame at 30 fps, or 2 units per second.
    /// </summary>
    private IEnumerator Shrink(bool withoutPlayer = false)
    {
        float size = halfSizeOfMap;
        currentAreaSize = Values.Instance.MapSize;

        float shrinkAmount = (size - Values.Instance.MinShrinkSize) / (60 * Values.Instance.ShrinkDuration);
        Vector3[] inners = new Vector3[4];

        WaitForEndOfFrame wff = new WaitForEndOfFrame();
        WaitForSeconds wfs = new WaitForSeconds(Values.Instance.ShrinkWaitTime);

        UIScreenController.Instance.gameScreen.SetAreaIndicatorPergentage(100);

        float delayTime = Time.time;

        if (withoutPlayer == false)
        {
            // Round mode stops once the half-width drops below MinShrinkSize or only one player
            // remains. The condition is checked before subtracting, so the last step can leave
            // size slightly under the minimum.
            while (size >= Values.Instance.MinShrinkSize && PlayerCount > 1)
            {

                yield return wff;

                // 60f / (1 / deltaTime) equals 60 * deltaTime, the frame's length counted in 60
                // fps frames.
                size -= (shrinkAmount * (60f / (1 / Time.deltaTime)));

                currentLivingAreaSize = size;
                currentAreaSize = size * 2;

                // Corners of the inner square in the order bottom-left, bottom-right, top-left,
                // top-right, sent to ClosingArea each frame.
                inners[0].Set(-size, -size, 0);
                inners[1].Set(size, -size, 0);
                inners[2].Set(-size, size, 0);
                inners[3].Set(size, size, 0);
                closingArea.SetInnerSize(inners);

                // Shows the current side as a percentage of the full map; a side of 50 on a 100
                // map shows 50.
                UIScreenController.Instance.gameScreen.SetAreaIndicatorPergentage((currentAreaSize / Values.Instance.MapSize) * 100f);

                // After ShrinkTime seconds of shrinking, the border holds for ShrinkWaitTime
                // seconds. The timer restarts after the pause, so shrinking and holding alternate.
                if (Time.time - delayTime >= Values.Instance.ShrinkTime)
                {
                    yield return wfs;
                    delayTime = Time.time;
                }

            }
        }
        else
        {
            
            // Background mode toggles the menu loading overlay, shrinks to the minimum whatever
            // the PlayerCount, keeps the patrol camera running and leaves the area indicator
            // untouched.
            MapCreating();
            
            while (size >= Values.Instance.MinShrinkSize)
            {
                yield return wff;

                size -= (shrinkAmount * (60f / (1 / Time.deltaTime)));

                currentLivingAreaSize = size;
                currentAreaSize = size * 2;

                inners[0].Set(-size, -size, 0);
                inners[1].Set(size, -size, 0);
                inners[2].Set(-size, size, 0);
                inners[3].Set(size, size, 0);
                closingArea.SetInnerSize(inners);
                
                if (!PatrollingCamera.Instance.isPatrolling)
                {
                    PatrollingCamera.Instance.StartCamPatrol();
                }

                if (Time.time - delayTime >= Values.Instance.ShrinkTime)
                {
                    yield return wfs;
                    delayTime = Time.time;
                }
            }
        }


    }

    /// <summary>
    /// Restores the border and the indicator to the full map square; a running Shrink is not
    /// stopped here.
    /// </summary>
    public void ResetBorder()
    {
        float size = halfSizeOfMap;
        currentAreaSize = Values.Instance.MapSize;
        Vector3[] inners = new Vector3[4];

        UIScreenController.Instance.gameScreen.SetAreaIndicatorPergentage(100);

        inners[0].Set(-size, -size, 0);
        inners[1].Set(size, -size, 0);
        inners[2].Set(-size, size, 0);
        inners[3].Set(size, size, 0);
        closingArea.SetInnerSize(inners);
    }

    /// <summary>
    /// Adds the finished round's Last values to the stored totals and bests, then reports them.
    /// BestRank and BestVictoryTime keep the lower value, BestKill and BestPowerUpCount the higher.
    /// </summary>
    public void UpdateScoreData()
    {
        ScoreManager.TotalKillCount += ScoreManager.LastKill;
        
        //Event kill count
        if (EventPlay)
        {
            ScoreManager.TotalEventKillCount += ScoreManager.LastKill;
        }

        AnalyticUtility.SetKillDimension(ScoreManager.TotalKillCount);
        SocialPlatformUtilities.SendTotalKills(ScoreManager.TotalKillCount);

        if (ScoreManager.LastKill > ScoreManager.BestKill)
        {
            ScoreManager.BestKill = ScoreManager.LastKill;
        }

        if (ScoreManager.BestRank > ScoreManager.LastRank)
        {
            ScoreManager.BestRank = ScoreManager.LastRank;
        }

        AnalyticUtility.SetTimeDimension((int) ScoreManager.LastSurviveTime);
        ScoreManager.TotalPlayTime += ScoreManager.LastSurviveTime;

        // Only ranks 1 to 3 change placement counters; any other rank updates only the shared
        // totals.
        if (ScoreManager.LastRank == 1)
        {
            ScoreManager.TotalVictories++;
            
            // Snow victories count only when event play is active and the current event's name is
            // exactly WinterEvent.
            if (isEventPlayActive && ClownEvents.Instance.CurrentEvent.EventName.Equals("WinterEvent"))
            {
                ScoreManager.TotalVictoriesOnSnow++;
                AchievementSystem.Instance.CheckAchievement(AchievementType.TotalVictoriesOnSnow, ScoreManager.TotalVictoriesOnSnow);
            }
            
            AchievementSystem.Instance.CheckAchievement(AchievementType.TotalVictories, ScoreManager.TotalVictories);
            AnalyticUtility.SendEvent("GD_Player_GameResult_Victory");
            AnalyticUtility.LogGD_PlayerEvent("GameResult", "Victory");
            AnalyticUtility.SetVictoryDimension(ScoreManager.TotalVictories);
            SocialPlatformUtilities.SendTotalVictories(ScoreManager.TotalVictories);

            // The new best time goes to the social platform and the achievement check truncated to
            // an int.
            if (ScoreManager.LastSurviveTime < ScoreManager.BestVictoryTime)
            {
                ScoreManager.BestVictoryTime = ScoreManager.LastSurviveTime;
                SocialPlatformUtilities.SendBestVictoryTime((int) ScoreManager.LastSurviveTime);
                AchievementSystem.Instance.CheckAchievement(AchievementType.BestVictoryTime , (int) ScoreManager.BestVictoryTime);
            }
        }
        else if (ScoreManager.LastRank == 2)
        {
            ScoreManager.SecondPlaceCount++;
            AchievementSystem.Instance.CheckAchievement(AchievementType.SecondPlace, ScoreManager.SecondPlaceCount);
        }
        else if (ScoreManager.LastRank == 3)
        {
            ScoreManager.ThirdPlaceCount++;
            AchievementSystem.Instance.CheckAchievement(AchievementType.ThirdPlace, ScoreManager.ThirdPlaceCount);
        }

        ScoreManager.TotalPowerUpCount += ScoreManager.LastPowerUpCount;
        if (ScoreManager.LastPowerUpCount > ScoreManager.BestPowerUpCount)
        {
            ScoreManager.BestPowerUpCount = ScoreManager.LastPowerUpCount;
        }
        
        AnalyticUtility.SendEvent("GD_Player_GameResult_KillCount", (float)ScoreManager.LastKill);
        AnalyticUtility.LogGD_PlayerEvent("GameResult", "KillCount", (float)ScoreManager.LastKill);
        AnalyticUtility.SendEvent("GD_Player_GameResult_Rank", (float)ScoreManager.LastRank);
        AnalyticUtility.LogGD_PlayerEvent("GameResult", "Rank", (float)ScoreManager.LastRank);
        AnalyticUtility.SendEvent("GD_Player_GameResult_SurvivalTime", ScoreManager.LastSurviveTime);
        AnalyticUtility.LogGD_PlayerEvent("GameResult", "SurvivalTime", ScoreManager.LastSurviveTime);
        AnalyticUtility.SendEvent("GD_Player_GameResult_PowerUpCount", (float)ScoreManager.LastPowerUpCount);
        AnalyticUtility.LogGD_PlayerEvent("GameResult", "PowerUpCount", (float)ScoreManager.LastPowerUpCount);
    }

    /// <summary>
    /// Toggles the background loading overlay: one call sends the color opaque, the next sends the
    /// same color with alpha 0, alternating.
    /// </summary>
    public void MapCreating()
    {
        if (isMapCreationActive == false)
        {
            isMapCreationActive = true;
            UIScreenController.Instance.menuScreen.StartBackgroundLoading(new Color(0.074509f, 0.105882f, 0.141176f));
        }
        else
        {
            isMapCreationActive = false;
            UIScreenController.Instance.menuScreen.StartBackgroundLoading(new Color(0.074509f, 0.105882f, 0.141176f,0));
        }

    }

    /// <summary>
    /// Receives the map type's enum name, so only names EasterEvent, HalloweenEvent or WinterEvent
    /// spawn extra actors; any other name matches no case and spawns nothing.
    /// </summary>
    private void Spawn4Event(string eventName)
    {
        switch (eventName)
        {
            case "EasterEvent":
                BunnyManager.Instance.Spawn(Values.Instance.BunnyCount);
                break;
            case "HalloweenEvent":
                ZombieManager.Instance.Spawn(Values.Instance.ZombieCount);
                CandyBagManager.Instance.Spawn(Values.Instance.CandyBagCount);
                break;
            case "WinterEvent":
                YetiManager.Instance.Spawn(Values.Instance.CandyBagCount);
                break;
        }
    }

    public void FireConfetti()
    {
        Confetti.SetActive(true);
    }
    public void ResetConfetti()
    {
        Confetti.SetActive(false);
    }
    
    /// <summary>
    /// Sends a session event on each tracking initialization; on the first ever, the persisted flag
    /// is set and each counter is reported as zero.
    /// </summary>
    private void HandleAppTrackingInitialize()
    {
        AppTrackingAnalyticUtility.AppSessionEvent();

        if (!AppTrackingAnalyticUtility.IsAppTrackingInitializedFirstTime)
        {
            AppTrackingAnalyticUtility.IsAppTrackingInitializedFirstTime = true;
            //Clean all to begin
            AppTrackingAnalyticUtility.InterstitialAdCountEvent(0);
            AppTrackingAnalyticUtility.RewardedAdCountEvent(0);
            AppTrackingAnalyticUtility.ActiveDayEvent(0);
            AppTrackingAnalyticUtility.TotalPlayCountEvent(0);
        }
    }
    
    /// <summary>
    /// A stored value of 0 means unset, so the first session records the current UTC time and later
    /// sessions report whole days since it. The minute counter then restarts so AppTimeEvent counts
    /// from the new session.
    /// </summary>
    private void HandleSessionChange()
    {
        if (DataManager.FirstOpenedDateAsMilliseconds == 0)
        {
            DataManager.FirstOpenedDateAsMilliseconds = Utilities.GetUTCTimeAsMilliseconds();
        }
        else
        {
            AppTrackingAnalyticUtility.ActiveDayEvent(Utilities.ConvertMillisecondsToDays(Utilities.GetUTCTimeAsMilliseconds() - DataManager.FirstOpenedDateAsMilliseconds));
        }
        
        if (SessionLengthCalculatorRoutine != null)
        {
            StopCoroutine(SessionLengthCalculatorRoutine);
            SessionLengthCalculatorRoutine = StartCoroutine(SessionLengthCalculator());
        }
    }
    
    /// <summary>
    /// Reports elapsed session minutes every 60 real-time seconds, so a paused or slowed time scale
    /// does not delay it; the count starts at 1 and runs until stopped.
    /// </summary>
    private IEnumerator SessionLengthCalculator()
    {
        int minCount = 0;
        while(true)
        {
            yield return new WaitForSecondsRealtime(60f);
            AppTrackingAnalyticUtility.AppTimeEvent(++minCount);
        }
    }
    
    public bool AdDeviceCheck()
    {
        return true;
    }

}
