/*
 * Drives each player-facing flow of the game from end to end through the host. A test seeds the
 * save state or a static flag, starts the host scenes, then issues click, load, wait, key, set and
 * call commands. It then checks the loaded scenes, dumped text, printed logs and saved state.
 * Saved progress is read back by clearing GameVars.bingo, after which the next access is expected
 * to load the save folder again. Static switches a test changes, such as the reward-ad outcome or
 * the land tokens per card, are put back in a finally block so later tests start from the same
 * values.
 */
using System;
using System.IO;
using System.Linq;
using AdvancedInspector;
using BingoHost;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Bingo.Tests
{
    // One test a job of JOBS.md, each run through the host's scenes and commands.
    public class JobTests : GameTest
    {
        /// <summary>
        /// Scene path of the round's LevelController object, used both as a find path and as the
        /// target of set commands.
        /// </summary>
        const string Round = "Round/LevelController";
        /// <summary>
        /// Levels 0 to 9 sit under Map[1], since RuleTests maps level i to Map[1 - i / 10], so
        /// appending Level[n] addresses level n of the first ten.
        /// </summary>
        const string Map = "LevelSelect/Scroll/Content/Map[1]/";

        /// <summary>
        /// Several tests use this to see which screen a click led to.
        /// </summary>
        static bool Loaded(string scene) => EngineHost.LoadedScenes().Contains(scene);

        /// <summary>
        /// Uses activeInHierarchy, so an object counts as hidden when any parent is off; a path
        /// that matches nothing makes Commands.Find throw ArgumentException instead of this
        /// returning false.
        /// </summary>
        static bool Active(string path) => Commands.Find(path).activeInHierarchy;

        [Fact]
        public void Job01_LandSelectionShowsLandsAndATapSavesTheLand()
        {
            // The 250 land-0 tokens must show on the next land's meter as "250 / 1000"; land 1
            // stays locked, so the tap on it leaves the land selection loaded.
            GameVars.bingo.saveState.landTokens[0] = 250;
            GameVars.bingo.saveState.questSetIndex = 1;
            StartHost();
            var dump = Run("dump LandSelection/Lands");
            Assert.Contains("Land[0]/Title \"Sunny Meadows\"", dump);
            Assert.Contains("Land[1]/Meter/Text \"250 / 1000\"", dump);
            Run("click LandSelection/Lands/Land[1]", "wait 1");
            Assert.True(Loaded("UI_LandSelection"));
            Run("click LandSelection/Lands/Land[0]", "wait 1");
            // On a fresh save a tap on land 0 opens the daily wheel rather than level select;
            // Job10 shows the other case.
            Assert.True(Loaded("pop_scene_wheeloffortune"));
            // Dropping the cached game state makes the next read come from the save folder, which
            // shows the chosen land was written to disk and not only kept in memory.
            GameVars.bingo = null;
            Assert.Equal(0, GameVars.bingo.GetCurrentLand());
        }

        [Fact]
        public void Job02_DailyWheelPaysTheStopSegmentThenQuits()
        {
            StartHost();
            // The wheel's quit goes to this static screen name, which is set before the scene
            // loads so the final assertion can check where quit leads.
            UI_WheelOfFortune.nextScreenName = "UI_BingoGameLevelSelect";
            var log = Run("load pop_scene_wheeloffortune", "wait 0.1", "click Wheel/ButtonSpin", "wait 20");
            Assert.Contains("audio: SpinTick", log);
            Assert.Contains("audio: Win", log);
            // The popup shows the amount as "x" plus a number, and trimming the x gives the
            // payout. The icon's sprite name tells which save field received it: cash, treasures,
            // or else path-2 bingos, which at land 0 is where a bingo segment lands.
            int won = int.Parse(Find<TextMeshProUGUI>("Wheel/Popup/Amount").text.TrimStart('x'));
            string type = Find<Image>("Wheel/Popup/Icon").sprite.name;
            GameVars.bingo = null;
            var s = GameVars.bingo.saveState;
            Assert.Equal(won, type == "reward_cash" ? s.cash : type == "reward_treasure" ? s.numTreasureOwned : s.numBingos_path2);
            // The reward-ad flag is static and outlives this test, so it is restored in finally
            // even when the click throws. With the ad not completing, the spin button is expected
            // to be gone afterwards, which Commands.Find reports by throwing ArgumentException.
            AdMediator.rewardAdCompletes = false;
            try
            {
                Run("click Wheel/ButtonVideo", "wait 0.1");
            }
            finally
            {
                AdMediator.rewardAdCompletes = true;
            }
            Assert.Throws<ArgumentException>(() => Commands.Find("Wheel/ButtonSpin"));
            Run("click Wheel/ButtonQuit", "wait 1");
            Assert.True(Loaded("UI_BingoGameLevelSelect"));
        }

        [Fact]
        public void Job03_LevelSelectLocksLevelsClaimsPrizesAndStartsALevel()
        {
            var s = GameVars.bingo.saveState;
            // Two bingos are enough for level 1 but short of level 2's 4, which the dump shows as
            // "2/4 to unlock".
            s.numBingos = 2;
            s.dailyBingoNumberLastDay = GameVars.bingo.GetUTCDayIndex();
            StartHost();
            var dump = Run("load UI_BingoGameLevelSelect", "wait 0.5", "dump " + Map.TrimEnd('/'));
            Assert.Contains("Level[1]/Inner/Glow image=level_glow", dump);
            Assert.Contains("Level[2]/Inner/ToUnlock/Text \"2/4 to unlock\"", dump);
            // A tap on level 0 claims its prize: the bonus flag is set, keys reach 3 and the
            // treasure chests show. A tap on locked level 2 changes nothing, while level 1 becomes
            // the current level and leads to the powerup screen.
            Run("click " + Map + "Level[0]", "wait 0.5");
            Assert.True(s.levelBonusesHaveBeenTaken[0]);
            Assert.Equal(3, s.numKeys);
            Assert.True(Active("LevelSelect/Treasures"));
            Run("click " + Map + "Level[2]", "wait 1");
            Assert.True(Loaded("UI_BingoGameLevelSelect"));
            Run("click " + Map + "Level[1]", "wait 1");
            Assert.Equal(1, GameVars.bingo.currentLevelIndex);
            Assert.True(Loaded("UI_Powerups"));
        }

        [Fact]
        public void Job04_PowerupSpinsSpendCashAndPlayStartsTheRoundWithThePicks()
        {
            // Worked cash: 120 less 50 for slot 0's first swap leaves 70, too little for that
            // slot's next, dearer swap, so its not-enough-cash marker shows. Slot 1's own first
            // swap then takes another 50, down to 20.
            GameVars.bingo.saveState.cash = 120;
            StartHost();
            Run("load UI_Powerups", "wait 0.1", "click Powerups/Slots/Slot[0]", "wait 3");
            Assert.Equal(70, GameVars.GetCash());
            Assert.True(Active("Powerups/Slots/Slot[0]/Buy/NotEnoughCash"));
            // The slot components are taken before Play because the round replaces the powerup
            // scene, and their picks must match the round's powerup list in slot order.
            var slots = new[] { Find<PowerupSelected>("Powerups/Slots/Slot[0]"), Find<PowerupSelected>("Powerups/Slots/Slot[1]") };
            Run("click Powerups/Slots/Slot[1]", "click Powerups/ButtonPlay", "wait 3");
            Assert.Equal(20, GameVars.GetCash());
            Assert.Equal(slots.Select(p => p.pickedPowerup), GameVars.bingo.levelPowerups);
            Assert.True(Loaded("pop_scene_game_traditional"));
        }

        [Fact]
        public void Job05_LuckyCharmChangesTheBallsAndIsUsedUpByTheRound()
        {
            GameVars.bingo.saveState.numTreasureOwned = 1;
            StartHost();
            // Using the treasure on the charm spends it at once; the round then starts with the
            // charm's ball count and a bag of 75 balls less the charm's removals.
            Run("load UI_Powerups", "wait 0.1", "click Powerups/LuckyCharm/ButtonUseTreasure", "click Powerups/ButtonPlay", "wait 1");
            Assert.Equal(0, GameVars.bingo.saveState.numTreasureOwned);
            var lc = Find<LevelController_Bingo>(Round);
            var settings = GameVars.bingo.GameplaySettings();
            Assert.Equal(settings.BallsPerGame_LuckyCharm, lc.numBallsStartedWith);
            Assert.Equal(75 - settings.BallsRemoved_LuckyCharm, lc.ballsHolder.ballsInBag.Count);
            // Four seconds cover the 3.5 s countdown, and twice the ball count in N presses draws
            // every ball with room to spare. The click on the powerup holder then moves the ended
            // round on, as RuleTests does after SetLevelEndState, and after that the charm is used
            // up.
            Run("wait 4");
            for (int i = 0; i < 2 * settings.BallsPerGame_LuckyCharm; i++)
            {
                Run("key N");
            }
            Run("click Round/PowerupHolder", "wait 1");
            Assert.Equal(0, GameVars.bingo.saveState.numLuckyCharmsOwned);
        }

        [Fact]
        public void Job06_RoundFromTheMenusSavesItsResultsAndOpensLevelOver()
        {
            // The save file holds only cash and keys, so every other field keeps its start value.
            // The later checks add the round's gains to 100 and 2 and compare the other fields
            // with the gains alone.
            File.WriteAllText(Path.Combine(saveDir, "saveState.json"), "{\"cash\":100,\"numKeys\":2}");
            StartHost();
            Run("load UI_Powerups", "wait 0.1", "click Powerups/ButtonPlay", "wait 1");
            var lc = Find<LevelController_Bingo>(Round);
            // Each pass clicks every number on every card and waits a second, for up to 150 passes
            // until level over loads; the round must have earned something in bingos, cash, keys
            // or tokens.
            for (int i = 0; i < 150 && !Loaded("UI_LevelOver"); i++)
            {
                foreach (var n in lc.bingoCards.SelectMany(c => c.GetAllNumbers()))
                {
                    EngineHost.Click(n.gameObject);
                }
                Run("wait 1");
            }
            Assert.True(Loaded("UI_LevelOver"));
            Assert.True(LevelCompleteStats.levelTotalBingos + LevelCompleteStats.levelCash + LevelCompleteStats.levelKeys + LevelCompleteStats.levelLandTokens > 0);
            // Reloading from disk shows the results were saved: cash is 100 plus the round's cash,
            // keys are 2 plus its keys, and tokens are credited to land 0.
            GameVars.bingo = null;
            var s = GameVars.bingo.saveState;
            Assert.Equal(100 + LevelCompleteStats.levelCash, s.cash);
            Assert.Equal(LevelCompleteStats.levelTotalBingos, s.numBingos);
            Assert.Equal(2 + LevelCompleteStats.levelKeys, s.numKeys);
            Assert.Equal(LevelCompleteStats.levelPuzzlePieces, s.numPuzzlePiecesOwned);
            Assert.Equal(LevelCompleteStats.levelLandTokens, s.landTokens[0]);
        }

        [Fact]
        public void Job07_QuickStartFieldsSetUpTheRound()
        {
            // The quick-start token field writes this static count, which would otherwise carry
            // into later tests, so its value is kept here and put back in finally.
            int tokens = GameVars_Bingo.NumLandTokensPerCard;
            try
            {
                StartHost();
                Run("load pop_scene_game_traditional", "set " + Round + " LevelController_Bingo.quickStart_questPathIndex 1",
                    "set " + Round + " LevelController_Bingo.quickStart_questSetIndex 1", "set " + Round + " LevelController_Bingo.quickStart_zoneIndex 2",
                    "set " + Round + " LevelController_Bingo.quickStart_numLandTokensPerCard 7", "set " + Round + " LevelController_Bingo.quickStart_numBalls 12",
                    "set " + Round + " LevelController_Bingo.quickStart_useLuckyCharm true", "set " + Round + " LevelController_Bingo.quickStart_powerups 4,5", "wait 0.1");
                var s = GameVars.bingo.saveState;
                var lc = Find<LevelController_Bingo>(Round);
                Assert.Equal((1, 1, 7, 1), (s.questPathIndex, s.questSetIndex, GameVars_Bingo.NumLandTokensPerCard, s.numLuckyCharmsOwned));
                // Zone index 2 loads ZoneBackground3, so the background scene number is the zone
                // index plus one; Job18 relies on the same mapping.
                Assert.True(Loaded("ZoneBackground3"));
                Assert.Equal(4, lc.bingoCards.Count);
                Assert.Equal(12, lc.numBallsRemaining);
                Assert.Equal(new[] { 4, 5 }, GameVars.bingo.levelPowerups);
            }
            finally
            {
                GameVars_Bingo.NumLandTokensPerCard = tokens;
            }
        }

        [Fact]
        public void Job08_AutoplayPlaysRoundsAndAddsUpTheTotals()
        {
            StartHost();
            Run("load pop_scene_game_traditional", "set " + Round + " LevelController_Bingo.useAutoPlay true",
                "set " + Round + " LevelController_Bingo.autoPlay_MaxRounds 3", "set " + Round + " LevelController_Bingo.quickStart_powerupSelectMode 1", "wait 3");
            var lc = Find<LevelController_Bingo>(Round);
            var s = GameVars.bingo.saveState;
            // Three autoplay rounds are expected to spend 3 × 3 × powerupCosts[0]. The save starts
            // empty, so its totals equal the autoplay counters, and bingos per game is the bingo
            // total over 3.
            Assert.Equal(3, s.statsLevels[(int)GlobalStat.Rounds]);
            Assert.Equal(3, SceneKit.Get(lc, "autoplay_numGamesPlayed"));
            Assert.Equal(3 * 3 * GameVars.bingo.GameplaySettings().powerupCosts[0], SceneKit.Get(lc, "autoplay_numCashSpent"));
            Assert.Equal(s.cash, SceneKit.Get(lc, "autoplay_numCashWonInGame"));
            Assert.Equal(s.numBingos, SceneKit.Get(lc, "autoplay_numBingos"));
            Assert.Equal(s.numKeys, SceneKit.Get(lc, "autoplay_numKeys"));
            Assert.Equal(s.numBingos / 3f, SceneKit.Get(lc, "autoplay_bingosPerGame"));
        }

        [Fact]
        public void Job09_LevelOverSpendsKeysAndPiecesThenReturnsToLevelSelect()
        {
            var s = GameVars.bingo.saveState;
            s.numKeys = 1;
            s.numPuzzlePiecesOwned = 3;
            // Piece 0 is already revealed, so its tappable inner is hidden. With 3 pieces owned,
            // apply-all can fill the other three of picture 0's 2 x 2 grid and move the picture
            // index past 0; the loop retries up to five times until no pieces are left.
            s.currentImageRevealedItems.list.Add(0);
            LevelCompleteStats.levelCash = 75;
            StartHost();
            // Level cash set before the screen loads shows in the results as "75"; opening one
            // chest then spends the only key.
            Assert.Contains("Cash/Amount \"75\"", Run("load UI_LevelOver", "wait 2", "dump LevelOver/Results"));
            Run("click LevelOver/Treasures/Chests/Chest[0]", "wait 2");
            Assert.Equal(0, s.numKeys);
            Run("click LevelOver/Treasures/ButtonClose", "wait 1");
            Assert.False(Active("LevelOver/PicReveal/Grid/piece_0_0/Inner"));
            for (int i = 0; i < 5 && s.numPuzzlePiecesOwned > 0; i++)
            {
                Run("click LevelOver/PicReveal/ButtonApplyAll", "wait 3");
            }
            Assert.Equal(0, s.numPuzzlePiecesOwned);
            Assert.True(GameVars.bingo.GetCurrentImageBeingRevealed() >= 1);
            Run("click LevelOver/PicReveal/ButtonClose", "wait 1", "click LevelOver/ButtonContinue", "wait 1");
            Assert.True(Loaded("UI_BingoGameLevelSelect"));
        }

        [Fact]
        public void Job10_ProgressIsThereInTheNextStart()
        {
            StartHost();
            Run("load pop_scene_wheeloffortune", "wait 0.1", "click Wheel/ButtonSpin", "wait 20");
            var s = GameVars.bingo.saveState;
            // Something must be earned so the snapshot differs from a new save. After a full
            // engine reset, the restarted host must load identical JSON, and a tap on land 0 then
            // goes to level select rather than to the wheel as in Job01.
            Assert.True(s.cash + s.numTreasureOwned + s.numBingos > 0);
            string earned = s.ToJson();
            EngineHost.Reset();
            GameVars.bingo = null;
            StartHost();
            Assert.Equal(earned, GameVars.bingo.saveState.ToJson());
            Run("click LandSelection/Lands/Land[0]", "wait 1");
            Assert.True(Loaded("UI_BingoGameLevelSelect"));
        }

        [Fact]
        public void Job11_FlagSetsTheLanguageTextsAndCallerVoice()
        {
            StartHost();
            // The flag click sets the language at once: the same dump already shows French labels
            // and the English flag's selected image turned off, and the next round plays the
            // French caller voice.
            var dump = Run("load UI_BingoGameLevelSelect", "wait 0.1", "click LevelSelect/Flags/FlagFrench", "dump LevelSelect");
            Assert.Equal(Localization_Language.French, GameVars.GetCurrentLanguage());
            Assert.Contains("ButtonGallery/Text \"Galerie\"", dump);
            Assert.Contains("FlagEnglish/Selected image=flag_selected (image off)", dump);
            Assert.Contains("audio: caller_fr_getready", Run("load pop_scene_game_traditional", "wait 0.1"));
        }

        [Fact]
        public void Job12_HelpOpensItsScreensPageAndCloses()
        {
            StartHost();
            // The help overlay is instantiated under the land selection and holds only this
            // screen's page; closing it removes the clone from the hierarchy.
            Run("click LandSelection/HelpButton");
            var dump = Run("dump LandSelection/HelpOverlay(Clone)");
            Assert.Contains("Page_LandSelect/Text \"Help\"", dump);
            Assert.DoesNotContain("Page_LevelSelect", dump);
            Run("click LandSelection/HelpOverlay(Clone)/Close");
            Assert.DoesNotContain("HelpOverlay", Run("dump LandSelection"));
        }

        [Fact]
        public void Job13_PurchasesBuyNothingWithoutTheStore()
        {
            StartHost();
            // The buy buttons are present right after the load but gone 0.1 s later, so the dump
            // is taken at both points.
            Assert.Contains("ButtonBuyCoins", Run("load UI_BingoGameLevelSelect", "dump LevelSelect"));
            var dump = Run("wait 0.1", "dump LevelSelect");
            Assert.DoesNotContain("ButtonBuyCoins", dump);
            Assert.DoesNotContain("ButtonBuyNewLevels", dump);
            // With shouldShowAd set, level over shows the remove-ads offer. The purchase request
            // is logged, but no purchase completes, ads stay on and the continue button is
            // offered.
            LevelCompleteStats.shouldShowAd = true;
            Run("load UI_LevelOver", "wait 2");
            var log = Run("click LevelOver/RemoveAds/Inner/ButtonYes", "wait 0.5");
            Assert.Contains("iap: BuyProductID remove_ads", log);
            Assert.DoesNotContain("iap: bought", log);
            Assert.False(GameVars.bingo.saveState.adsRemoved);
            Assert.True(Active("LevelOver/ButtonContinue"));
        }

        [Fact]
        public void Job14_HouseAdsRotateAndOpenTheirTargets()
        {
            StartHost();
            // At 3.1 s exactly one of the two banner ads is active, and 3 s later they have
            // swapped. The banner tap asks for UI_TitleScreen, which cannot load here and is only
            // logged. The cross-promo ads swap after 6 s, and a tap opens the app id of the one
            // showing.
            Run("load UI_BingoGameLevelSelect", "wait 3.1");
            var ad1 = Commands.Find("LevelSelect/BannerAd/BannerAd1(Clone)");
            bool first = ad1.activeSelf;
            Assert.NotEqual(first, Active("LevelSelect/BannerAd/BannerAd2(Clone)"));
            Run("wait 3");
            Assert.NotEqual(first, ad1.activeSelf);
            Assert.Contains("Scene 'UI_TitleScreen' couldn't be loaded", Run("click LevelSelect/BannerAd", "wait 0.5"));
            var promo = Find<BingoBlitzWorld>("LevelSelect/CrossPromo");
            bool two = promo.adsGOs[1].activeSelf;
            Run("wait 6");
            Assert.NotEqual(two, promo.adsGOs[1].activeSelf);
            Assert.Contains(promo.adsGOs[1].activeSelf ? "id=com.example.promoapptwo" : "id=com.example.promoappone", Run("click LevelSelect/CrossPromo"));
        }

        [Fact]
        public void Job15_AnalyticsReachTheirStandIns()
        {
            StartHost();
            // One autoplay round is enough for the level-over analytics; starting a round from the
            // powerup screen logs the screen and a join_group event.
            var log = Run("load pop_scene_game_traditional", "set " + Round + " LevelController_Bingo.useAutoPlay true",
                "set " + Round + " LevelController_Bingo.autoPlay_MaxRounds 1", "wait 2");
            Assert.Contains("analytics: GainCurrency Coins level_over", log);
            Assert.Contains("appsflyer: level_completed", log);
            log = Run("load UI_Powerups", "wait 0.1", "click Powerups/ButtonPlay", "wait 1");
            Assert.Contains("analytics: LogScreen Powerups", log);
            Assert.Contains("analytics: LogEvent join_group group_id 0", log);
        }

        [Fact]
        public void Job16_FacebookLikeLogsAndOpensThePage()
        {
            StartHost();
            // The like button logs its analytics event and opens the page address held in TNLinks.
            var log = Run("load UI_BingoGameLevelSelect", "wait 0.1", "click LevelSelect/FacebookLike/ButtonLike");
            Assert.Contains("analytics: LogEvent Facebook LikePressed true", log);
            Assert.Contains("open url: " + TNLinks.FacebookPageUrl, log);
        }

        [Fact]
        public void Job17_EscapePausesTheRoundAndResumes()
        {
            StartHost();
            // Five seconds pass the countdown, so balls are being called before the pause. During
            // 5 paused seconds the remaining count stays the same, and after a second Escape it
            // drops within 5 s.
            Run("load pop_scene_game_traditional", "wait 5", "key Escape");
            var lc = Find<LevelController_Bingo>(Round);
            int balls = lc.numBallsRemaining;
            Run("wait 5");
            Assert.Equal(balls, lc.numBallsRemaining);
            Assert.True(Active("GameController/Paused"));
            Run("key Escape", "wait 5");
            Assert.False(Active("GameController/Paused"));
            Assert.True(lc.numBallsRemaining < balls);
        }

        [Fact]
        public void Job18_ZoneLoadersAddTheZoneOrMegaBingoScene()
        {
            // Zone 2 adds ZoneBackground3 beside the level select, and with mega bingo flagged the
            // round adds the mega-bingo overlay scene.
            GameVars.bingo.saveState.zoneIndex = 2;
            StartHost();
            Run("load UI_BingoGameLevelSelect", "wait 0.1");
            Assert.True(Loaded("UI_BingoGameLevelSelect") && Loaded("ZoneBackground3"));
            GameVars.bingo.isPlayingMegaBingo = true;
            Run("load pop_scene_game_traditional", "wait 0.1");
            Assert.True(Loaded("pop_scene_game_traditional") && Loaded("ZoneOverlay_MegaBingo"));
        }

        [Fact]
        public void Job19_DecorationsAndPressesAnimate()
        {
            StartHost();
            var cloud = Find<CloudScroller>("LandSelection/Decorations/Cloud[0]").transform;
            var rays = Find<RayRotate>("LandSelection/Decorations/Rays").transform;
            var ball = Find<BallBouncer>("LandSelection/Decorations/BouncingBall").transform;
            var help = Find<ButtonAnimator>("LandSelection/HelpButton").transform;
            // The starting values are taken before any wait so the checks can show each decoration
            // moved. The help button shrinks within 0.05 s of a press and is back to scale 1, to 3
            // decimals, by 0.55 s.
            var (y, z, p) = (cloud.localPosition.y, rays.eulerAngles.z, ball.localPosition);
            Run("click LandSelection/HelpButton", "wait 0.05");
            Assert.True(help.localScale.x < 1f);
            Run("wait 0.5");
            Assert.Equal(1f, help.localScale.x, 3);
            Assert.NotEqual(y, cloud.localPosition.y);
            Assert.NotEqual(z, rays.eulerAngles.z);
            Assert.NotEqual(p, ball.localPosition);
        }

        [Fact]
        public void Job20_InspectorExampleButtonsDoWhatTheySay()
        {
            StartHost();
            // The call command invokes a method by component and name; each MyMethod is expected
            // to set its example's myField to 1, and the other calls print the strings checked
            // below.
            Run("load AdvancedInspectorExamples", "wait 0.1", "call Examples/Inspect AIExample2_Inspect.MyMethod", "call Examples/Toolbar AIExample26_Toolbar.MyMethod");
            Assert.Equal(1f, Find<AIExample2_Inspect>("Examples/Inspect").myField);
            Assert.Equal(1f, Find<AIExample26_Toolbar>("Examples/Toolbar").myField);
            Assert.Contains("false", Run("call Examples/InspectDynamic AIExample3_InspectDynamic.PressMe", "call Examples/InspectDynamic AIExample3_InspectDynamic.InspectItem"));
            Assert.Contains("This was added in a constructor", Run("call Examples/Constructor AIExample38_Constructor.InvokeConstructor"));
            Assert.Contains("ExampleMaterial (Material)", Run("call Examples/IInspect AIExample44_IInspect.Inspect"));
        }
    }
}
