/*
 * Runs one bingo round in a Unity scene. Start picks the card layout and the numbers box from the
 * saved quest path, then initialises the cards (sharing one seed), the balls holder, the info
 * panel and the powerups, and starts a four-step countdown. FixedUpdate then drives two nested
 * state machines: state (Countdown, InPlay, EndOfLevel) advances the holders and cards each fixed
 * step, and goalState moves through scoring to the level-over screen. Daubs reported through
 * GetNumber and powerups applied through GetPowerupBonus feed the per-round counters, which
 * SetLevelCompleted copies into LevelCompleteStats and the save data. In autoplay the powerups are
 * chosen automatically, the countdown is skipped, and Start is called again after each round to
 * build per-game averages.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class LevelController_Bingo : MonoBehaviour
{
    #region Editor Fields
    [SerializeField] public Canvas     backgroundImageParentCanvas;
    [SerializeField] public Transform  backgroundImageTransform;
    /// <summary>
    /// These two values are the world-space y bounds that SetRandomBGPosition passes to
    /// RandBetweenFloat when it places the background.
    /// </summary>
    [SerializeField] public float      backgroundImagePosA;
    [SerializeField] public float      backgroundImagePosB;
    [SerializeField] public GameObject luckyCharmGO;
    [SerializeField] public TMPro.TextMeshPro levelInfoTextA;
    [SerializeField] public TMPro.TextMeshPro levelInfoTextB;
    [SerializeField] public MultiCardScrollController scrollController;
    [SerializeField] public AudioPlayerGroup audioGroup;
    [SerializeField] Camera cameraGO;
    [SerializeField] public BingoPowerupHolder powerupHolder;
    [SerializeField] public BingoBallsHolder   ballsHolder;

    [SerializeField] public AllNumbersBox allNumbersBox1;
    [SerializeField] public AllNumbersBox allNumbersBox2;
    
    [SerializeField] public IngameStatCards statCards;
    
    /// <summary>
    /// These are the card sets for the two layouts. Start copies one set into bingoCards based on
    /// the quest path: path 0 uses bingoCards2 under bingoCardHolder2, and any other path uses
    /// bingoCards4_all.
    /// </summary>
    [SerializeField] public BingoCard[]   bingoCards2;
    [SerializeField] public BingoCard[]   bingoCards4_all;
    [SerializeField] public GameObject    bingoCardHolder2;
    [SerializeField] public GameObject    bingoCardHolder4_all;
    [SerializeField] public BingoInfo     bingoInfo;

    [SerializeField] public Pop_BingoCardXpPopup bingoCardXpPopupPrefab;

    [SerializeField] public GameObject failParticleSystem;
    [SerializeField] public GameObject powerupParticleSystem;
    
    
    [SerializeField] public GameObject keyParticleSystem;
    [SerializeField] public SpriteRenderer callerSpriteRenderer;
    /// <summary>
    /// SetCountdownSprite indexes this array from 0 to 3, so it needs at least four entries. The
    /// countdown shows index 3 first and index 0 last.
    /// </summary>
    [SerializeField] public CountdownNumber[] pregameCountdownSpriteGOs;
    [SerializeField] public GameObject pregameCountdownGO;
    [SerializeField] public SpriteRenderer pregameCountdownBackgroundSR;
    
    
    /// <summary>
    /// The quick-start values apply only when the scene starts with GameVars.hasComeFromUI false.
    /// Start then writes them into the save state before it builds the round.
    /// </summary>
    [SerializeField] int quickStart_zoneIndex;
    [SerializeField] int quickStart_betLevelIndex;
    [SerializeField] int quickStart_numBalls;
    [SerializeField] int quickStart_questPathIndex;
    [SerializeField] int quickStart_questSetIndex;
    [SerializeField] int quickStart_cardSkinIndex;
    [SerializeField] int quickStart_numLandTokensPerCard;
    [SerializeField] bool quickStart_useLuckyCharm;
    /// <summary>
    /// This sets how autoplay chooses powerups. A value of 0 leaves the level with none. A value of
    /// 1 takes three picks from the rolled selection in the order drawn. Any other value keeps the
    /// rarest of three draws for each of three slots.
    /// </summary>
    [SerializeField] int quickStart_powerupSelectMode;
    [SerializeField] List<int> quickStart_powerups;

    /// <summary>
    /// When this is set, rounds play themselves. The countdown is skipped, EndOfLevel presses every
    /// number, the end timer is zeroed, and Start reruns until autoPlay_MaxRounds is reached.
    /// </summary>
    [SerializeField] public bool useAutoPlay;
    /// <summary>
    /// A value of 0 stops restarts; otherwise Start reruns while autoplay_numGamesPlayed is below
    /// this value. Start never resets the autoplay counters below, so they add up across every
    /// round.
    /// </summary>
    [SerializeField] public int autoPlay_MaxRounds;
    int autoplay_numGamesPlayed;
    int autoplay_numCashSpent;
    int autoplay_numCashWonInGame;
    int autoplay_numCashWonAfter;
    int autoplay_numCashWonTotal;
    int autoplay_numPuzzlePieces;
    int autoplay_numKeys;
    int autoplay_numLandTokens;
    int autoplay_numBingos;
    int autoplay_cashProfit;
    float autoplay_cashProfitPerGame;
    float autoplay_bingosPerGame;
    float autoplay_puzzlePiecesPerGame;
    float autoplay_keysPerGame;
    float autoplay_treasurePerGame;
    float autoplay_minutesPlayed;
    #endregion
    
    /// <summary>
    /// This list holds the active cards for the round, rebuilt by Start from bingoCards2 or
    /// bingoCards4_all. Every per-card loop in this class walks this list.
    /// </summary>
    public List<BingoCard> bingoCards;
    
    /// <summary>
    /// Both counts start at GameVars.bingo.GetBallsPerGame() or at the quick-start override. The
    /// extra-ball powerup raises both by one, so the started count stays the round's total.
    /// </summary>
    public int numBallsStartedWith;
    public int numBallsRemaining;
    
    /// <summary>
    /// This is 0 for the two-card layout and 1 for the four-card layout, chosen from the saved
    /// quest path.
    /// </summary>
    int numCardsIndex;
    /// <summary>
    /// This is the outer end-of-round state. It is 0 while playing, 1 for the single step that
    /// scores the round, 10 while goalTimer runs before the level-over screen, and 11 once that
    /// screen has opened or an autoplay round has finished.
    /// </summary>
    int goalState;
    /// <summary>
    /// This holds the seconds left in goalState 10. It is set to 0.5 when the round is scored.
    /// </summary>
    float goalTimer;

    /// <summary>
    /// This sums the fixed-step delta times spent in State.InPlay and is reported as
    /// LevelCompleteStats.levelTime.
    /// </summary>
    float levelTimer;

    int numBonusesCollected;

    float levelStartedTime;
    /// <summary>
    /// This is how many seconds EndOfLevel lasts before scoring. It is reloaded from the global
    /// bingo database on every Start and forced to zero under autoplay.
    /// </summary>
    public float levelEndTimer;
    
    float preGameTimer;

    List<float> reactionTimes;
    int reactionTimeIndex;
    float lastReactionTime;

    /// <summary>
    /// This points to whichever of allNumbersBox1 or allNumbersBox2 Start activates for the quest
    /// path. GetNumber marks called numbers in it.
    /// </summary>
    public AllNumbersBox allNumbersBox;

    /// <summary>
    /// This flag makes GetFreeInitialNumber run exactly once per round, on the first InPlay fixed
    /// step rather than during Start.
    /// </summary>
    bool hasGivenFreeNumber;

    void InitReactionTimeTest()
    {
    }

    void EndReactionTimeTest()
    {
    }

    float GetAIReactionTime()
    {
        return 0.0f;
    }

    bool GetMadeMistake()
    {
        return false;
    }

    public int screenshot_difficulty;
    public int screenshot_level;
    public int screenshot_depthIndex;
    public int screenshot_colorIndex;
    public int screenshot_backgroundIndex;
    public int screenshot_edgeTypeIndex;
    public float screenshot_completeDensity;


    public enum State
    {
        Init,
        Countdown,
        InPlay,
        EndOfLevel,
    }

    /// <summary>
    /// This is the inner round state. Start sets Countdown (or InPlay under autoplay),
    /// DoCountdownTimerCR moves it to InPlay, and SetLevelEndState moves it to EndOfLevel.
    /// </summary>
    public State state;
    
    //game state
    public int levelDaubs;
    /// <summary>
    /// Like levelDaubs, these per-round totals are cleared by InitLevelStats at Start and copied to
    /// LevelCompleteStats and the save in SetLevelCompleted.
    /// </summary>
    public int levelGems;
    public int levelCash;
    public int levelLines;
    public int levelPuzzlePieces;
    public int levelKeys;
    public int levelLandTokens;
    
    private static LevelController_Bingo instance;
    /// <summary>
    /// The instance is found lazily with FindObjectOfType on first use and then cached. Once the
    /// cached object is destroyed, Unity's null comparison reports null, so the next call searches
    /// again.
    /// </summary>
    public static LevelController_Bingo Inst()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<LevelController_Bingo>();
        }
        return instance;
    }

    public IList GetTypeIds()
    {
        List<string> typeIds = new List<string>();
        return typeIds;
    }

    /// <summary>
    /// Reading .material creates a per-renderer copy of the material. Outside play mode, calls
    /// therefore write to the shared material instead.
    /// </summary>
    void SetMaterialTexture(MeshRenderer mr, Texture t)
    {
        if (Application.isPlaying)
        {
            mr.material.SetTexture("_MainTex", t);
        }
        else
        {
            mr.sharedMaterial.SetTexture("_MainTex", t);
        }
    }
    
    
    /// <summary>
    /// Start is public so autoplay can call it again from FixedUpdate to begin another round. Each
    /// call resets the per-round state, counters, cards and timers, but not the autoplay totals.
    /// </summary>
    public void Start()
    {
        var skuType = SKUHelper.IsFinal();

        levelTimer = 0f;
        
        // The ball count is set before the quick-start block so that the override below can
        // replace it.
        numBallsStartedWith = numBallsRemaining = GameVars.bingo.GetBallsPerGame();
        levelEndTimer = GlobalDatabase.GetAsset().bingoGlobalDatabase.LevelEndTimer;
        
        if (GameVars.hasComeFromUI == false)
        {

            // The lucky charm is granted by setting the owned count to one. SetLevelCompleted sets
            // that count back to zero when the round ends.
            if (quickStart_useLuckyCharm)
            {
                GameVars.bingo.saveState.numLuckyCharmsOwned = 1;
            }
            

            GameVars.bingo.saveState.zoneIndex = quickStart_zoneIndex;
            GameVars.bingo.saveState.questPathIndex = quickStart_questPathIndex;
            GameVars.bingo.saveState.questSetIndex = quickStart_questSetIndex;
            GameVars_Bingo.NumLandTokensPerCard = quickStart_numLandTokensPerCard;

            // This replaces any earlier list with a fresh list filled from the inspector values,
            // so later changes to levelPowerups leave quickStart_powerups untouched.
            GameVars.bingo.levelPowerups = new List<int>();
            foreach (int pIndex in quickStart_powerups)
            {
                GameVars.bingo.levelPowerups.Add(pIndex);
            }

            // A value of 0 keeps the database ball count.
            if (quickStart_numBalls != 0)
            {
                numBallsStartedWith = numBallsRemaining = quickStart_numBalls;
            }

            // Autoplay discards the quick-start powerups, rolls a fresh selection, and adds what
            // each pick would cost to autoplay_numCashSpent.
            if (useAutoPlay)
            {
                List<int> rolls = GameVars.bingo.InitPowerupSelection();
                GameVars.bingo.levelPowerups = new List<int>();
                    
                if (quickStart_powerupSelectMode == 0)
                {

                }
                else if (quickStart_powerupSelectMode == 1)
                {
                    // Mode 1 makes three picks in draw order, each charged at the first cost tier,
                    // powerupCosts[0].
                    for (int i = 0; i < 3; i++)
                    {
                        GameVars.bingo.levelPowerups.Add(GameVars.bingo.PickPowerupFromSelection(rolls));
                        autoplay_numCashSpent += GameVars.bingo.GameplaySettings().powerupCosts[0];
                    }
                }
                else
                {
                    // In the remaining modes, each of three slots draws three candidates and keeps
                    // the one with the lowest frequency. Each draw is charged at powerupCosts[j],
                    // so one slot costs tiers 0, 1 and 2 together.
                    for (int i = 0; i < 3; i++)
                    {
                        int selectedIndex = -1;
                        // The starting value of 999 lets any candidate with a lower frequency win.
                        // Because the comparison is strict, a tie keeps the earlier draw. For
                        // frequencies 5, 2 and 7, the second candidate is kept. If no candidate is
                        // below 999, -1 is added to the list.
                        int selectedIndex_frequency = 999;

                        for (int j = 0; j < 3; j++)
                        {
                            int pIndex = GameVars.bingo.PickPowerupFromSelection(rolls);
                            PowerupDatabaseItem pItem = GlobalDatabase.GetAsset().powerupDatabase.GetItem(pIndex);
                            
                            if (pItem.frequency < selectedIndex_frequency)
                            {
                                selectedIndex = pIndex;
                                selectedIndex_frequency = pItem.frequency;
                            }
                            autoplay_numCashSpent += GameVars.bingo.GameplaySettings().powerupCosts[j];
                        }
                        
                        GameVars.bingo.levelPowerups.Add(selectedIndex);
                    }
                }
     
                // Autoplay always uses the database ball count, even when quickStart_numBalls is
                // set.
                numBallsStartedWith = numBallsRemaining = GameVars.bingo.GetBallsPerGame();
            }
        }
        else
        {
            // The analytics group id is the level index, plus 100 for quest path 1, plus 1000 for
            // land 1. For example, level index 4 on path 1 in land 1 gives 1104.
            int sceneIndex = GameVars.bingo.currentLevelIndex;
            if (GameVars.bingo.GetCurrentQuestPath() == 1)
            {
                sceneIndex += 100;
            }
            
            if (GameVars.bingo.GetCurrentLand() == 1)
            {
                sceneIndex += 1000;
            }
            
            
            TNAnalytics.LogEvent("join_group", "group_id", sceneIndex.ToString());
            TNAnalytics.LogScreen("PlayBingo_"+sceneIndex);
            TNAnalytics.LogScreen("PlayBingo");
            
        }

        // Path 0 uses the first numbers box and any other path uses the second; only the chosen
        // box stays active.
        if (GameVars.bingo.saveState.questPathIndex == 0)
        {
            this.allNumbersBox = allNumbersBox1;
            this.allNumbersBox1.gameObject.SetActive(true);
            this.allNumbersBox2.gameObject.SetActive(false);
        }
        else
        {
            this.allNumbersBox = allNumbersBox2;
            this.allNumbersBox1.gameObject.SetActive(false);
            this.allNumbersBox2.gameObject.SetActive(true);
        }
        
        goalState = 0;
 

        // Under autoplay the countdown state is skipped entirely, and StartCountdownTimer also
        // returns early.
        state = State.Countdown;
        if (useAutoPlay)
        {
            state = State.InPlay;
        }
        
        // The camera is unparented here and keeps its current world position.
        cameraGO.transform.SetParent(null);
        SetCameraPos("levelstart", true);
        
        // Both holders are hidden first, and then only the one matching numCardsIndex is shown.
        bingoCardHolder2.SetActive(false);
        bingoCardHolder4_all.SetActive(false);

        if (GameVars.bingo.saveState.questPathIndex == 0)
        {
            numCardsIndex = 0;
        }
        else
        {
            numCardsIndex = 1;
        }
        
        bingoCards = new List<BingoCard>();
        var sceneCards = this.bingoCards2;
        if (numCardsIndex == 0)
        {
            bingoCardHolder2.SetActive(true);
            sceneCards = this.bingoCards2;
        }
        if (numCardsIndex == 1)
        {
            bingoCardHolder4_all.SetActive(true);
            sceneCards = this.bingoCards4_all;
        }
            
        foreach (BingoCard card in sceneCards)
        {
            bingoCards.Add(card);
        }
        
        
        
        // One generator, seeded from a random value, is shared by every card, so the cards draw
        // from a single sequence in list order.
        var seed = new TNSeededRandom(TNRandom.RandBetweenInt(0, 99999999));
        
        // Initialisation runs in this order: the numbers box, the balls holder, then each card
        // with its index and the shared seed. The initial balls are removed from the bag only
        // after every card is built.
        allNumbersBox.InitFromController();
        ballsHolder.InitFromController();
        
        for (int i = 0; i < bingoCards.Count; i++)
        {
            bingoCards[i].InitFromController(i, 0, seed);
        }
        ballsHolder.RemoveInitialBallsFromBag();

        
        bingoInfo.InitFromController();
        
        powerupHolder.InitFromController();
        
        string levelText = LocalizationDatabase.GetAsset().TranslateString("loctxt_level");
        // This shows a one-based level number. For example, index 4 of 20 levels shows the
        // translated level word followed by 5/20.
        levelInfoTextA.text = levelText + " " + (GameVars.bingo.currentLevelIndex + 1) + "/" + GameVars.bingo.totalLevels;
        levelInfoTextB.text = levelText + " " + (GameVars.bingo.currentLevelIndex + 1) + "/" + GameVars.bingo.totalLevels;
        
        numBonusesCollected = 0;
        
        HUDControllerScript.Script.hud_bingo.InitForLevel();
        
        doneSecondStart = false;

        bool isLuckyCharmActive = GameVars.bingo.IsLuckyCharmActive();
        luckyCharmGO.SetActive(isLuckyCharmActive);
        
        // The background height is rerolled for every round; pressing P in Update also rerolls it.
        SetRandomBGPosition();
        levelStartedTime = Time.time;
        hasGivenFreeNumber = false;
        
        InitLevelStats();
        // InitHelp must run before StartCountdownTimer, because the countdown is not started while
        // helpState is non-zero.
        InitHelp();
        
        preGameTimer = 3f;
        StartCountdownTimer();
        
        PlayGetReadySFX();

        InitReactionTimeTest();

        if (useAutoPlay)
        {
            // Autoplay shortens the fixed step to one millisecond. FixedUpdate then runs more
            // often, and each call advances the round by that smaller Time.deltaTime.
            Time.fixedDeltaTime = 0.001f;
        }
        
        // This builds a key such as card_2_level_5 for quest path 0 at level index 4, or
        // card_4_level_5 for any other path.
        string key = "card_";
        if (GameVars.bingo.saveState.questPathIndex == 0)
        {
            key += "2";
        }
        else
        {
            key += "4";
        }

        key += "_level_";
        key += (GameVars.bingo.currentLevelIndex + 1).ToString();
        
        TNAnalytics.PostAdvertisingIDStuff(key);
    }

    void SetCameraPos(string positionID, bool immediate)
    {

    }

    /// <summary>
    /// Destroy cannot be used outside play mode, so calls made in edit mode fall back to
    /// DestroyImmediate.
    /// </summary>
    void DoDestroy(Object o)
    {
        if (Application.isPlaying)
        {
            Destroy(o);
        }
        else
        {
            DestroyImmediate(o);
        }
    }

    /// <summary>
    /// This runs when a ball reaches the rack. It looks the ball up on each card and then plays the
    /// spoken call for the ball's number index.
    /// </summary>
    public void BallAddedToRack(BingoBall ball)
    {
        bool hasBioCalled = false;
        int numCardsNotFound = 0;
        for (int i = 0; i < bingoCards.Count; i++)
        {
            BingoCardNumber n = GetCardNumber(i, ball);
            if (n != null)
            {
                if (hasBioCalled == false)
                {
                    hasBioCalled = true;
                }
            }
            else
            {
                numCardsNotFound++;
            }
        }
        
        PlayNumberCalledSFX(ball.ballNumberIndex);
    }

    /// <summary>
    /// Any ball type other than Number returns null without asking the card.
    /// </summary>
    BingoCardNumber GetCardNumber(int cardIndex, BingoBall ball)
    {
        BingoCardNumber foundCardNumber = null;
        if (ball.type == BingoBall.Type.Number)
        {
            foundCardNumber = bingoCards[cardIndex].GetNumberByBallIndex(ball.ballNumberIndex);
        }

        return foundCardNumber;
    }

    /// <summary>
    /// The player's clip list is cleared and loaded with one random get-ready clip before playing,
    /// so it plays only the clip chosen here.
    /// </summary>
    void PlayGetReadySFX()
    {
        string key = "PlayGame";
        AudioPlayer asd = audioGroup.GetAudioPlayer(key);
        asd.ClearAudioClips();
        asd.AddAudioClip(GlobalDatabase.GetAsset().bingoGlobalDatabase.GetCallerSFX().GetRandomGetReady());
        audioGroup.Play(key);
    }
    
    /// <summary>
    /// This counts one completed line and pulses stat card 0. Stat cards 1, 2 and 3 pulse for keys,
    /// cash and puzzle pieces.
    /// </summary>
    public void CollectLine()
    {
        levelLines++;
        
        statCards.cards[0].StartEffect();
    }

    /// <summary>
    /// Each key adds one to levelKeys and spawns a popup showing 1 at the number's position.
    /// </summary>
    void CollectKey(Vector3 pos)
    {
        int keyCount = 1;
        levelKeys += keyCount;
        Instantiate(bingoCardXpPopupPrefab, pos, Quaternion.identity).InitFromController(keyCount);
        
        statCards.cards[1].StartEffect();
    }

    void CollectPuzzlePiece(Vector3 pos)
    {
        int puzzleCount = 1;
        levelPuzzlePieces += puzzleCount;
        Instantiate(bingoCardXpPopupPrefab, pos, Quaternion.identity).InitFromController(puzzleCount);
        
        statCards.cards[3].StartEffect();
    }

    /// <summary>
    /// This maps a powerup's type to its effect. The gems and coins types place bonus marks of type
    /// 0 and 1 on the cards, ExtraBall adds a ball, BonusDaub1 and BonusDaub2 daub one or two
    /// numbers per card, and InstantBingo marks one number per card. Any other type does nothing.
    /// </summary>
    public void GetPowerupBonus(int powerupIndex)
    {
        // play audio
        PowerupDatabaseItem item = GlobalDatabase.GetAsset().powerupDatabase.GetItem(powerupIndex);
        
        if (item.type == GameVars_Bingo.PowerupType.ExtraGems)
        {
            GetFreePowerupBonusPowerup(0);
            audioGroup.Play("Accept_Powerup_Gems");
        }
        else if (item.type == GameVars_Bingo.PowerupType.ExtraCoins)
        {
            GetFreePowerupBonusPowerup(1);
            audioGroup.Play("Accept_Powerup_Coins");
        }
        else if (item.type == GameVars_Bingo.PowerupType.ExtraBall)
        {
            GetExtraBallPowerup();
            audioGroup.Play("Accept_Powerup_XP");
        }
        else if (item.type == GameVars_Bingo.PowerupType.BonusDaub1)
        {
            GetFreeNumbersPowerup(1);
            audioGroup.Play("Accept_Powerup_FreeNumbers");
        }
        else if (item.type == GameVars_Bingo.PowerupType.BonusDaub2)
        {
            GetFreeNumbersPowerup(2);
            audioGroup.Play("Accept_Powerup_FreeNumbers");
        }
        else if (item.type == GameVars_Bingo.PowerupType.InstantBingo)
        {
            GetInstantBingoPowerup(1);
            audioGroup.Play("Accept_Powerup_FreeNumbers");
        }
    }

    /// <summary>
    /// The caller's bingo clip for the given level is loaded into the Caller player before it
    /// plays.
    /// </summary>
    public void PlayBingoSfx(int level)
    {        
        string key = "Caller";
        AudioPlayer asd = audioGroup.GetAudioPlayer(key);
        asd.ClearAudioClips();
        asd.AddAudioClip(GlobalDatabase.GetAsset().bingoGlobalDatabase.GetCallerSFX().GetBingo(level));
        audioGroup.Play(key);
    }

    /// <summary>
    /// This runs num passes, and each pass marks one random candidate number on every card. A card
    /// with no candidates is skipped for that pass.
    /// </summary>
    void GetInstantBingoPowerup(int num)
    {
        int instantBingosSet = 0;
        
        for (int j = 0; j < num; j++)
        {
            for (int i = 0; i < bingoCards.Count; i++)
            {
                List<BingoCardNumber> potentialNumbers = bingoCards[i].GetAllNonCheckedNumbersWithoutInstantBingos();
                if (potentialNumbers.Count == 0)
                {
                    continue;
                }
            
                int index = TNRandom.RandBetweenInt(0, potentialNumbers.Count - 1);
            
                potentialNumbers[index].SetInstantBingo();
                instantBingosSet++;
            }
        }
        
    }

    /// <summary>
    /// This daubs the centre number of every card. FixedUpdate calls it once, on the first InPlay
    /// step.
    /// </summary>
    public void GetFreeInitialNumber()
    {
        for (int i = 0; i < bingoCards.Count; i++)
        {
            bingoCards[i].GetCentreNumber().SetDaubed(true, true, true);
        }
    }

    /// <summary>
    /// This gives numFreeNumbers passes, each daubing one random unchecked number per card. With 2
    /// passes and four cards, up to eight numbers are daubed; a card with no unchecked numbers is
    /// skipped for that pass.
    /// </summary>
    void GetFreeNumbersPowerup(int numFreeNumbers)
    {
        int numberGiven = 0;
        for (int j = 0; j < numFreeNumbers; j++)
        {
            for (int i = 0; i < bingoCards.Count; i++)
            {
                List<BingoCardNumber> potentialNumbers = bingoCards[i].GetAllNonCheckedNumbers();
                if (potentialNumbers.Count == 0)
                {
                    continue;
                }

                int index = TNRandom.RandBetweenInt(0, potentialNumbers.Count - 1);

                potentialNumbers[index].SetDaubed(true, true, true);
                numberGiven++;
            }
        }
    }

    /// <summary>
    /// Both the started and remaining counts rise together, so the round's ball total grows along
    /// with the balls left.
    /// </summary>
    void GetExtraBallPowerup()
    {
        int extraBallsCollected = 1;
        this.numBallsStartedWith += extraBallsCollected;
        this.numBallsRemaining += extraBallsCollected;
    }

    /// <summary>
    /// This places one bonus of the given type on a random eligible number of each card. When
    /// GetNumber later daubs that number, type 0 pays a key and type 1 pays instant cash.
    /// </summary>
    void GetFreePowerupBonusPowerup(int type)
    {
        int numberGiven = 0;
        for (int i = 0; i < bingoCards.Count; i++)
        {
            List<BingoCardNumber> potentialNumbers = bingoCards[i].GetAllPotentialPowerupBonusNumbers();
            if (potentialNumbers.Count == 0)
            {
                continue;
            }

            int index = TNRandom.RandBetweenInt(0, potentialNumbers.Count - 1);

            potentialNumbers[index].SetPowerupBonus(type);

            numberGiven++;
        }
    }

    public void GetLevelToken()
    {
        levelLandTokens++;
    }
    
    /// <summary>
    /// This adds CoinCollectAmt to the round's cash, shows that amount in a popup, and pulses stat
    /// card 2.
    /// </summary>
    public void GetInstantCashPickup(Vector3 pos)
    {
        this.levelCash += GlobalDatabase.GetAsset().bingoGlobalDatabase.CoinCollectAmt;
        Instantiate(bingoCardXpPopupPrefab, pos, Quaternion.identity).InitFromController(GlobalDatabase.GetAsset().bingoGlobalDatabase.CoinCollectAmt);
        
        statCards.cards[2].StartEffect();

    }

    /// <summary>
    /// This credits one daub plus every reward the number carries. A single number can pay several
    /// rewards, for example a puzzle piece and a coin together.
    /// </summary>
    public void GetNumber(BingoCardNumber cardNumber, bool isFreeNumber = false)
    {
        BingoGlobalDatabase db = GlobalDatabase.GetAsset().bingoGlobalDatabase;
        
        // GetLevelInfo writes 0 into the saved zone index as a side effect, so every daub leaves
        // zoneIndex at 0.
        LevelInfo currentLevelInfo = this.GetLevelInfo();

        this.levelDaubs += 1;

        if (cardNumber.hasPuzzlePiece)
        {
            this.CollectPuzzlePiece(cardNumber.transform.position);
        }
                
        if (cardNumber.hasKey)
        {
            this.CollectKey(cardNumber.transform.position);
        }
                
        if (cardNumber.hasCoin)
        {
            this.GetInstantCashPickup(cardNumber.transform.position);
        }
                
        if (cardNumber.hasLandToken)
        {
            this.GetLevelToken();
        }

        // A value of -1 means no bonus. A value of 0 pays a key and 1 pays instant cash, matching
        // the types that GetFreePowerupBonusPowerup places.
        if (cardNumber.powerupBonusType != -1)
        {
            if (cardNumber.powerupBonusType == 0)
            {
                this.CollectKey(cardNumber.transform.position);
            }
            if (cardNumber.powerupBonusType == 1)
            {
                this.GetInstantCashPickup(cardNumber.transform.position);
            }
        }

        // A free number was not called by a ball, so it is not marked in the all-numbers box.
        if (isFreeNumber == false)
        {
            allNumbersBox.SetItemChecked(cardNumber.cardNumberIndex);    
        }
        
        
        audioGroup.Play("Do_Daub");
        
        
        // This runs on every card after each daub, not only on the card that was daubed.
        for (int i = 0; i < bingoCards.Count; i++)
        {
            bingoCards[i].ShowOffByOneLines(false);
        }
    }

    /// <summary>
    /// helpState is 0 for no help, 1 while helpTimer runs before the help overlay opens, and 2 once
    /// the overlay is open. While it is 2, UpdateHelp returns true and FixedUpdate skips the round.
    /// </summary>
    int helpState;
    float helpTimer;
    void InitHelp()
    {
        // The shown flag is set to true before it is tested, so the branch below is not entered
        // and helpState stays 0.
        helpState = 0;
        
        GameVars.bingo.saveState.hasShownIngameHelp = true;
        if (GameVars.bingo.saveState.hasShownIngameHelp == false)
        {
            helpState = 1;
            helpTimer = 0.2f;
            GameVars.bingo.saveState.hasShownIngameHelp = true;
        }
    }

    /// <summary>
    /// This returns true only in state 2, which makes FixedUpdate pause the round. State 1 counts
    /// down 0.2 seconds, then opens the overlay and moves to state 2. Nothing in this method leaves
    /// state 2.
    /// </summary>
    bool UpdateHelp()
    {
        if (helpState == 0)
        {
            return false;
        }

        if (helpState == 1)
        {
            helpTimer -= Time.deltaTime;
            if (helpTimer <= 0f)
            {
                helpState = 2;
                GlobalUIController.StartOverlayDontCallThisDirectly("UI_HelpOverlay");
            }

            return false;
        }

        if (helpState == 2)
        {
            return true;
        }

        return false;
    }
    
    
    /// <summary>
    /// Cards are pressed one at a time by a coroutine, 0.1 seconds apart. With four cards, the last
    /// press lands 0.3 seconds after the first.
    /// </summary>
    public void MegaBingo_PressAllNumbers()
    {
        StartCoroutine(MegaBingo_PressAllNumbersCR());
    }

    IEnumerator MegaBingo_PressAllNumbersCR()
    {
        for (int i = 0; i < bingoCards.Count; i++)
        {
            bingoCards[i].PressAllNumbersDontPressEmpty();
            bingoCards[i].PulseCard();
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// This presses every number on every card at once. Autoplay calls it on each EndOfLevel step.
    /// </summary>
    public void Debug_PressAllNumbers()
    {
        for (int i = 0; i < bingoCards.Count; i++)
        {
            bingoCards[i].PressAllNumbers();
        }
    }

    /// <summary>
    /// Only y is random; x and z stay 0 before the point is mapped into the background canvas.
    /// </summary>
    void SetRandomBGPosition()
    {
        Vector3 pos = Vector3.zero;
        pos.y = TNRandom.RandBetweenFloat(backgroundImagePosA, backgroundImagePosB);

        this.backgroundImageTransform.position = WorldToUISpace(this.backgroundImageParentCanvas, pos);
    }
    
    /// <summary>
    /// The world point is projected to screen space with Camera.main, converted into the canvas
    /// rectangle's local space through the canvas's world camera, and then turned back into a world
    /// point through the canvas transform so it can be assigned to a transform's position.
    /// </summary>
    public Vector3 WorldToUISpace(Canvas parentCanvas, Vector3 worldPos)
    {
        //Convert the world for screen point so that it can be used with ScreenPointToLocalPointInRectangle function
        Vector3 screenPos = Camera.main.WorldToScreenPoint(worldPos);
        Vector2 movePos;

        //Convert the screenpoint to ui rectangle local point
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parentCanvas.transform as RectTransform, screenPos, parentCanvas.worldCamera, out movePos);
        //Convert the local point to world point
        return parentCanvas.transform.TransformPoint(movePos);
    }

    /// <summary>
    /// Pressing P rerolls the background position. Pressing Escape pauses the game only when it is
    /// not already paused.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            SetRandomBGPosition();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameControllerScript.isPaused == false)
            {
                GameControllerScript.SetPause(true);
            }
        }
    }


    /// <summary>
    /// This shows only the sprite at index and restarts its animation; the other three sprites are
    /// hidden.
    /// </summary>
    void SetCountdownSprite(int index)
    {
        for (int i = 0; i < 4; i++)
        {
            if (i == index)
            {
                pregameCountdownSpriteGOs[i].Show(true);
                pregameCountdownSpriteGOs[i].StartFromController();
            }
            else
            {
                pregameCountdownSpriteGOs[i].Show(false);
            }
        }
    }

    /// <summary>
    /// This does nothing under autoplay, where Start has already set InPlay, or while help is
    /// active.
    /// </summary>
    void StartCountdownTimer()
    {
        if (useAutoPlay)
        {
            return;
        }

        if (this.helpState != 0)
        {
            return;
        }

        StartCoroutine(DoCountdownTimerCR());
    }

    /// <summary>
    /// The sprites show 3, 2 and 1 for a second each and 0 for half a second, so play begins 3.5
    /// seconds after the coroutine starts. The background then fades out over one second, and the
    /// countdown object is hidden two seconds after play begins.
    /// </summary>
    IEnumerator DoCountdownTimerCR()
    {
        float wait = 1f;
        pregameCountdownGO.SetActive(true);
        pregameCountdownBackgroundSR.DOFade(1f, 0.1f);
        
        SetCountdownSprite(3);
        yield return new WaitForSeconds(wait);
        SetCountdownSprite(2);
        yield return new WaitForSeconds(wait);
        SetCountdownSprite(1);
        yield return new WaitForSeconds(wait);
        SetCountdownSprite(0);
        yield return new WaitForSeconds(0.5f);
        
        
        state = State.InPlay;
        
        pregameCountdownBackgroundSR.DOFade(0f, 1f);
        yield return new WaitForSeconds(2f);
        
        pregameCountdownGO.SetActive(false);
    }
    /// <summary>
    /// All round logic runs here on the fixed step. Time.deltaTime read inside FixedUpdate is the
    /// fixed step length.
    /// </summary>
    void FixedUpdate()
    {
        if (UpdateHelp())
        {
            return;
        }
        
        if (goalState == 0)
        {    
            // During the countdown the cards and powerups update, but the balls holder is not
            // advanced.
            if (state == State.Countdown)
            {
                powerupHolder.UpdateFromController();
                
                for (int i = 0; i < bingoCards.Count; i++)
                {
                    bingoCards[i].UpdateFromController(Time.deltaTime);
                }

                return;
            }
            
            if (state == State.InPlay)
            {
                if (hasGivenFreeNumber == false)
                {
                    GetFreeInitialNumber();
                    hasGivenFreeNumber = true;
                }

                ballsHolder.UpdateFromController(Time.deltaTime);
                
                for (int i = 0; i < bingoCards.Count; i++)
                {
                    bingoCards[i].UpdateFromController(Time.deltaTime);
                }
                
                powerupHolder.UpdateFromController();

                SetCameraPos("ingame", false);

                levelTimer += Time.deltaTime;
                return;
            }

            // In EndOfLevel, balls, cards and powerups keep updating while levelEndTimer runs
            // down. When the timer reaches zero, goalState becomes 1 and scoring happens on the
            // next fixed step.
            if (state == State.EndOfLevel)
            {
                
                if (useAutoPlay)
                {
                    Debug_PressAllNumbers();
                    levelEndTimer = 0f;
                }
                
                ballsHolder.UpdateFromController(Time.deltaTime);
                
                for (int i = 0; i < bingoCards.Count; i++)
                {
                    bingoCards[i].UpdateFromController(Time.deltaTime);
                }
                
                
                
                powerupHolder.UpdateFromController();

                // Autoplay zeroes the timer here, so the round ends on the first EndOfLevel step.
                if (useAutoPlay)
                {
                    levelEndTimer = 0f;
                }
                levelEndTimer -= Time.deltaTime;
                if (levelEndTimer <= 0f)
                {
                    levelEndTimer = 0f;
                    goalState = 1;
                    return;
                }
            }
        }
        else if (goalState == 1)
        {
            // goalState 1 is a single step: it plays the win sound, scores the round, and moves to
            // state 10 with a half-second delay.
            EndReactionTimeTest();

            audioGroup.Play("LevelWon");
            
            SetLevelCompleted();
            goalState = 10;
            goalTimer = 1f / 2f;
            
            // Autoplay skips the level-over screen by going straight to 11, then calls Start again
            // while under the round limit, and Start sets goalState back to 0. With
            // autoPlay_MaxRounds at 0, play stops after this round.
            if (useAutoPlay)
            {
                goalState = 11;
                
                if (autoPlay_MaxRounds != 0 && autoplay_numGamesPlayed < autoPlay_MaxRounds)
                {
                    Start();
                }
            }
            
        }
        else if (goalState == 10)
        {
            // The balls keep animating during the half second before the level-over screen opens.
            ballsHolder.UpdateFromController(Time.deltaTime);
            
            goalTimer -= Time.deltaTime;
            if (goalTimer <= 0f)
            {
                
                // This flag makes the next Start skip the quick-start settings.
                GameVars.hasComeFromUI = true;
                GlobalUIController.StartScreen("UI_LevelOver", 0.3f);
                goalState = 11;
            }
        }
    }

    /// <summary>
    /// This moves the inner state to EndOfLevel, which starts the levelEndTimer countdown in
    /// FixedUpdate.
    /// </summary>
    public void SetLevelEndState()
    {
        state = State.EndOfLevel;
    }

    /// <summary>
    /// The new value is taken only while goalState is 0, so once an end sequence has begun, later
    /// calls cannot restart or skip it.
    /// </summary>
    public void SetGoalState(int state)
    {
        if (this.goalState == 0)
        {
            this.goalState = state;
        }
    }

    /// <summary>
    /// This writes 0 into the saved zone index and returns it, so the result is always 0.
    /// </summary>
    int GetLevelIndex()
    {
        GameVars.bingo.saveState.zoneIndex = 0;
        return GameVars.bingo.saveState.zoneIndex;
    }

    /// <summary>
    /// The zone index is reset to 0 here as well, so this always returns the first entry of
    /// levelInfo.
    /// </summary>
    LevelInfo GetLevelInfo()
    {
        GameVars.bingo.saveState.zoneIndex = 0;
        return GlobalDatabase.GetAsset().levelInfo[GameVars.bingo.saveState.zoneIndex];
    }

    /// <summary>
    /// This is called once, from goalState 1. It resets and fills LevelCompleteStats from the round
    /// counters, adds the counters to the save, records global stats, and saves locally only when
    /// the round started from the UI.
    /// </summary>
    void SetLevelCompleted()
    {
        var save = GameVars.bingo;

        // The lucky charm is consumed at the end of every round.
        save.saveState.numLuckyCharmsOwned = 0;
        
        LevelCompleteStats.Reset();
        LevelCompleteStats.success = true;
        LevelCompleteStats.shouldShowAd = true;
        
        LevelInfo currentLevelInfo = this.GetLevelInfo();

        LevelCompleteStats.levelCash = this.levelCash;
        LevelCompleteStats.levelGems = this.levelGems;
        LevelCompleteStats.levelPuzzlePieces = this.levelPuzzlePieces;
        LevelCompleteStats.levelKeys = this.levelKeys;
        LevelCompleteStats.levelLandTokens = this.levelLandTokens;
        LevelCompleteStats.levelTotalBingos = this.levelLines;
        
        
        GameVars.bingo.saveState.numPuzzlePiecesOwned += this.levelPuzzlePieces;
        // Completed lines are added to the saved bingo total.
        GameVars.bingo.SetNumBingos(GameVars.bingo.GetNumBingos() + this.levelLines);
        GameVars.bingo.saveState.numKeys += this.levelKeys;
        
        GameVars.AddCash(this.levelCash);
        TNAnalytics.GainCurrency(TNAnaltyicsCurrency.Coins, "level_over", this.levelCash);
        TNAnalytics.GainCurrency(TNAnaltyicsCurrency.Gems, "level_over", this.levelGems);
        
        
        // The round's tokens are added to the current land's slot.
        save.saveState.landTokens[save.GetCurrentLand()] += this.levelLandTokens;
        
        // In land 0 with no further land unlocked, reaching 1000 tokens clamps the slot to 1000
        // and unlocks land 1. For example, 980 plus 30 gives 1010, which is stored as 1000 with
        // unlockedNewLand set. Otherwise, the unlocked land is raised to at least the current one.
        if (GameVars.bingo.GetCurrentLand() == 0 && GameVars.bingo.saveState.maxLandUnlocked == 0)
        {
            if (save.saveState.landTokens[save.GetCurrentLand()] >= 1000)
            {
                save.saveState.landTokens[save.GetCurrentLand()] = 1000;
                LevelCompleteStats.unlockedNewLand = true;
                save.saveState.maxLandUnlocked = GameVars.bingo.GetCurrentLand() + 1;
            }
        }
        else
        {
            save.saveState.maxLandUnlocked = Mathf.Max(save.saveState.maxLandUnlocked, GameVars.bingo.GetCurrentLand());
        }
        

        int level = this.numBonusesCollected;


        LevelCompleteStats.levelTime = this.levelTimer;
        
        save.AddStat(GlobalStat.Rounds, 1);
        save.AddStat(GlobalStat.Cards, this.bingoCards.Count);
        save.AddStat(GlobalStat.Daubs, this.levelDaubs);
        save.AddStat(GlobalStat.PuzzlePieces, this.levelPuzzlePieces);
        save.AddStat(GlobalStat.Horseshoes, this.levelKeys);
        // Each card counts once, by its own bingo total: 1, 2, 3, or 4 and above.
        foreach (BingoCard card in bingoCards)
        {
            int numBingos = card.GetNumBingos();
            if (numBingos == 1)
            {
                save.AddStat(GlobalStat.SingleBingos, 1);
            }

            if (numBingos == 2)
            {
                save.AddStat(GlobalStat.DoubleBingos, 1);
            }
            
            if (numBingos == 3)
            {
                save.AddStat(GlobalStat.TripleBingos, 1);
            }
            
            if (numBingos >= 4)
            {
                save.AddStat(GlobalStat.QuadrupleBingos, 1);
            }

            
            if (numBingos == 1)
            {
                LevelCompleteStats.levelSingleBingos++;
            }

            if (numBingos == 2)
            {
                LevelCompleteStats.levelDoubleBingos++;
            }
            
            if (numBingos == 3)
            {
                LevelCompleteStats.levelTripleBingos++;
            }
            
            if (numBingos >= 4)
            {
                LevelCompleteStats.levelQuadrupleBingos++;
            }
        }

        // Rounds started through quick start are not written to the local save.
        if (GameVars.hasComeFromUI)
        {
            SaveData.LocalSaveAll();
        }
        
        AppsFlyerController.SendLevelCompleteEvent();

        TNAnalytics.PostAdvertisingIDStuff("level_complete");

        // Autoplay also estimates treasure payouts. Each key, up to six, collects the matching
        // treasureRewards entry in index order, so three keys add the cash and jigsaw pieces of
        // rewards 0, 1 and 2.
        if (useAutoPlay)
        {
            this.autoplay_numGamesPlayed++;
            this.autoplay_numCashWonInGame += levelCash;
            this.autoplay_numPuzzlePieces += levelPuzzlePieces;
            this.autoplay_numKeys += levelKeys;
            this.autoplay_numBingos += levelLines;
            this.autoplay_numLandTokens += levelLandTokens;

            List<int> rewardOrderIndexes = new List<int>();

            for (int i = 0; i < 6; i++)
            {
                rewardOrderIndexes.Add(i);
            }
            TNUtils.Shuffle(rewardOrderIndexes, 500);

            int cashWon = 0;
            int pWon = 0;

            int keysToAward = this.levelKeys;
            // Keys beyond six add nothing more here.
            if (keysToAward > 6)
            {
                keysToAward = 6;
            }
            for (int i = 0; i < keysToAward; i++)
            {
                cashWon += GlobalDatabase.GetAsset().bingoGlobalDatabase.treasureRewards[i].GetCash();
                pWon += GlobalDatabase.GetAsset().bingoGlobalDatabase.treasureRewards[i].GetJigsawPieces();
            }

            autoplay_numCashWonAfter += cashWon;
            autoplay_numPuzzlePieces += pWon;
            
            this.autoplay_numCashWonTotal += levelCash + cashWon;
            // Profit and the per-game rates are recomputed from the running totals after every
            // round. autoplay_numGamesPlayed was already incremented above, so the divisor is at
            // least 1.
            this.autoplay_cashProfit = autoplay_numCashWonTotal - autoplay_numCashSpent;
            this.autoplay_cashProfitPerGame = (float)autoplay_cashProfit / (float)autoplay_numGamesPlayed;
            this.autoplay_bingosPerGame = (float)autoplay_numBingos / (float)autoplay_numGamesPlayed;
            this.autoplay_puzzlePiecesPerGame = (float)autoplay_numPuzzlePieces / (float)autoplay_numGamesPlayed;
            this.autoplay_keysPerGame = (float)autoplay_numKeys / (float)autoplay_numGamesPlayed;
            // This is keys per game divided by six; for example, 3 keys per game gives 0.5.
            this.autoplay_treasurePerGame = autoplay_keysPerGame / 6f;
            // Estimated play time is games times seconds per ball times balls per game, divided by
            // 60. For example, 10 games at 2 seconds per ball with 30 balls gives 10 minutes.
            this.autoplay_minutesPlayed = (float)autoplay_numGamesPlayed * GlobalDatabase.GetAsset().bingoGlobalDatabase.TimeForNextBall * (float)GameVars.bingo.GetBallsPerGame() / 60f;
        }
    }

    /// <summary>
    /// The two-part call runs as a coroutine so the number clip can wait for the letter clip to
    /// finish.
    /// </summary>
    public void PlayNumberCalledSFX(int index)
    {
        StartCoroutine(PlayNumberCalledSFXCR(index));
    }
    IEnumerator PlayNumberCalledSFXCR(int index)
    {
        var key = "BallAppear_BingoLetter";
        AudioPlayer asd = audioGroup.GetAudioPlayer(key);
        asd.ClearAudioClips();
        asd.AddAudioClip(GlobalDatabase.GetAsset().bingoGlobalDatabase.GetCallerSFX().GetBingoLetter(index));
        audioGroup.Play(key);
        
        // This waits for the length of the letter clip, so the number clip starts right after it.
        yield return new WaitForSeconds(GlobalDatabase.GetAsset().bingoGlobalDatabase.GetCallerSFX().GetBingoLetterLength(index));
        
        key = "BallAppear_Number";
        AudioPlayer bsy = audioGroup.GetAudioPlayer(key);
        bsy.ClearAudioClips();
        bsy.AddAudioClip(GlobalDatabase.GetAsset().bingoGlobalDatabase.GetCallerSFX().GetNumberAudio(index));
        audioGroup.Play(key);
    }

    /// <summary>
    /// This clears the per-round counters. Start calls it for every round, including autoplay
    /// restarts.
    /// </summary>
    void InitLevelStats()
    {
        levelGems = 0;
        levelCash = 0;
        levelPuzzlePieces = 0;
        levelDaubs = 0;
        levelKeys = 0;
        levelLines = 0;
        levelLandTokens = 0;

    }

    private bool doneSecondStart = false;
}
