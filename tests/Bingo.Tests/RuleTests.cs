/*
 * Checks the rules the game's flows rely on through the same host: drawing and daubing in a round,
 * rewards and unlocks, spending on the menus, saving and translation. Most round tests start with
 * Play, which marks the round as coming from the menus and hands it the chosen powerups, then draw
 * balls on demand with Draw. Private state is read through SceneKit.Get. Saved state is checked
 * either by clearing GameVars.bingo or by reading the single file in the save folder into a new
 * SaveState_GameVars.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BingoHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Bingo.Tests
{
    // The rules the jobs rest on, each group run through the host's scenes and the game's own code.
    public class RuleTests : GameTest
    {
        // A round as the menus start it (path 0, land from the save), waited into play: 3-2-1 takes 3.5 s.
        static LevelController_Bingo Play(params int[] powerups)
        {
            GameVars.hasComeFromUI = true;
            // The powerups are set before the load so the round starts with them, and 3.7 s clears
            // the 3.5 s countdown with a small margin.
            GameVars.bingo.levelPowerups = powerups.ToList();
            Run("load pop_scene_game_traditional", "wait 3.7");
            return Find<LevelController_Bingo>("Round/LevelController");
        }

        // One ball now: N zeroes the ball timer, the next fixed step calls it.
        static void Draw(int n = 1)
        {
            for (int i = 0; i < n; i++)
            {
                // The 0.05 s wait lets the fixed step call the ball before the next press, so n
                // presses draw n balls; EachSeventhBall checks this count ball by ball.
                Run("key N", "wait 0.05");
            }
        }

        [Fact]
        public void BallsEnterTheRackNewestFirstAndTheSixthLeaves()
        {
            StartHost();
            GameVars.hasComeFromUI = true;
            // A 0.02 s wait sets the round up without starting play, so the bag order can be
            // captured before any ball is drawn.
            Run("load pop_scene_game_traditional", "wait 0.02");
            var lc = Find<LevelController_Bingo>("Round/LevelController");
            var holder = lc.ballsHolder;
            var order = holder.ballsInBag.ToList();
            Run("wait 3.7");
            // One ball comes on its own when play starts, so six presses make seven drawn. The
            // rack then holds the first seven of the bag with the newest at index 0, and the bag
            // keeps the rest in order.
            Draw(6);
            Assert.Equal(order.Take(7).Reverse(), holder.ballsInRack);
            Assert.Equal(order.Skip(7), holder.ballsInBag);
            Assert.Equal(lc.numBallsStartedWith - 7, lc.numBallsRemaining);
            // After 0.5 s the balls have reached their places. Rack slots 0 to 5 sit inRackOffset
            // apart from the marker with their first child shown, while the seventh ball is moved
            // off and its first child hidden.
            Run("wait 0.5");
            float x0 = holder.inRackMarker.position.x;
            for (int i = 0; i < 6; i++)
            {
                var ball = holder.ballsInRack[i];
                Assert.Equal(i, ball.inRackIndex);
                Assert.Equal(x0 + holder.inRackOffset * i, ball.transform.position.x, 3);
                Assert.True(ball.transform.GetChild(0).gameObject.activeSelf);
            }
            Assert.Equal(BingoBall.InRackState.MovedOff, holder.ballsInRack[6].inRackState);
            Assert.False(holder.ballsInRack[6].transform.GetChild(0).gameObject.activeSelf);
        }

        [Fact]
        public void BallsPerGameAndBallsRemovedFollowTheCharmAndTheLand()
        {
            StartHost();
            // settings_2cards: 30 balls, 10 removed; with the charm 35 and 20; land 1 adds a ball.
            GameVars.bingo.SetCurrentLand(1);
            // Worked for land 1: 30 + 1 = 31 balls with 10 removed leaves a bag of 65; with the
            // charm it is 35 + 1 = 36 balls and 55 left. Every card number must still be in the
            // bag, and the charm object shows only with the charm.
            foreach (var (charm, balls, removed) in new[] { (0, 31, 10), (1, 36, 20) })
            {
                GameVars.bingo.saveState.numLuckyCharmsOwned = charm;
                GameVars.hasComeFromUI = true;
                Run("load pop_scene_game_traditional", "wait 0.02");
                var lc = Find<LevelController_Bingo>("Round/LevelController");
                var bag = lc.ballsHolder.ballsInBag.Select(b => b.ballNumberIndex).ToList();
                Assert.Equal(balls, lc.numBallsStartedWith);
                Assert.Equal(75 - removed, bag.Count);
                Assert.All(lc.bingoCards.SelectMany(c => c.GetAllNumbers()), n => Assert.Contains(n.cardNumberIndex, bag));
                Assert.Equal(charm == 1, lc.luckyCharmGO.activeSelf);
            }
        }

        [Fact]
        public void CardsDaubOnlyCalledNumbersAndCountEachLineOnceUpToTheCap()
        {
            StartHost();
            var lc = Play();
            var cards = lc.bingoCards;
            // The free centre is daubed on the first tick in play without ticking its box on the board.
            var centre = cards[0].GetCentreNumber();
            // The board's items are private and read through SceneKit; an item counts as ticked
            // when its enabledGO is active.
            var box = (List<AllNumbersBoxItem>)SceneKit.Get(lc.allNumbersBox, "items");
            Assert.True(centre.IsDaubed());
            // The centre is ticked on the board only if its number has actually been called.
            Assert.Equal(lc.ballsHolder.IsInRack(centre.cardNumberIndex), ((GameObject)SceneKit.Get(box[centre.cardNumberIndex], "enabledGO")).activeSelf);
            // Called finds a number on the card that has been drawn but not yet daubed. Press
            // clicks a number through its path under Cards2, using its place in the card's list as
            // the index.
            BingoCardNumber Called(BingoCard c) => c.GetAllNumbers().FirstOrDefault(n => !n.IsDaubed() && lc.ballsHolder.IsInRack(n.cardNumberIndex));
            void Press(int c, BingoCardNumber n) => Run($"click Round/Cards2/Card[{c}]/CardNumber(Clone)[{cards[c].GetAllNumbers().IndexOf(n)}]");
            // Up to 25 draws are made until each card has a called, undaubed number.
            for (int i = 0; i < 25 && (Called(cards[0]) == null || Called(cards[1]) == null); i++)
            {
                Draw();
            }
            var r0 = Called(cards[0]);
            var r1 = Called(cards[1]);
            var notCalled = cards[0].GetAllNumbers().First(n => !n.IsDaubed() && !lc.ballsHolder.IsInRack(n.cardNumberIndex));
            int daubs = lc.levelDaubs;
            // A press on an uncalled number does nothing, and a second press on an already daubed
            // number is not counted again, so daubs rise by just one.
            Press(0, notCalled);
            Press(1, r1);
            Press(1, r1);
            Assert.False(notCalled.IsDaubed());
            Assert.True(r1.IsDaubed());
            Assert.Equal(daubs + 1, lc.levelDaubs);

            // Four lines on card 0 that miss r0: its row's others, or its column's when r0 shares the
            // centre's row (the daubed centre would otherwise close a column and the diagonals too).
            var nums = cards[0].GetAllNumbers();
            int at = nums.IndexOf(r0);
            // Worked: with r0 at index 7 (row 1), every cell outside row 1 is daubed, giving rows
            // 0, 2, 3 and 4. With r0 at 11 (row 2, column 1), the four columns other than column 1
            // are daubed instead.
            bool byRow = at / 5 != 2;
            for (int i = 0; i < 25; i++)
            {
                if ((byRow ? i / 5 != at / 5 : i % 5 != at % 5) && !nums[i].IsDaubed())
                {
                    nums[i].SetDaubed(true, true);
                }
            }
            Run("wait 0.1");
            Assert.Equal(4, cards[0].GetNumBingos());
            // The count is checked again after 0.5 s to show the same lines are not counted again
            // on later ticks.
            Run("wait 0.5");
            Assert.Equal(4, cards[0].GetNumBingos());
            Assert.Equal(4, lc.levelLines);
            // With four lines the card takes no further daub, so even the called r0 stays
            // undaubed.
            Press(0, r0);
            Assert.False(r0.IsDaubed());
        }

        // Per card: ExtraGems bonuses, ExtraCoins bonuses, daubed, instant bingos; then balls started with.
        static int[] PowerupState(LevelController_Bingo lc) => lc.bingoCards.SelectMany(c => new[]
        {
            c.GetAllNumbers().Count(n => n.powerupBonusType == 0), c.GetAllNumbers().Count(n => n.powerupBonusType == 1),
            c.GetAllNumbers().Count(n => n.IsDaubed()), c.GetAllNumbers().Count(n => n.hasInstantBingo),
        }).Append(lc.numBallsStartedWith).ToArray();

        [Fact]
        public void EachSeventhBallReleasesTheNextPowerupWithItsEffect()
        {
            StartHost();
            // Powerup type -> (slot in PowerupState, amount per card); ExtraBall adds a ball instead.
            var effects = new Dictionary<int, (int, int)> { [0] = (0, 1), [1] = (1, 1), [3] = (2, 1), [4] = (2, 2), [5] = (3, 1) };
            foreach (var picked in new[] { new[] { 0, 1, 2 }, new[] { 3, 4, 5 } })
            {
                var lc = Play(picked);
                var box = (List<AllNumbersBoxItem>)SceneKit.Get(lc.allNumbersBox, "items");
                // The first ball comes at the start of play, so counting begins at 2. Powerups are
                // released at balls 7, 14 and 21, and ball 28 checks that nothing follows once the
                // three picks are used.
                for (int drawn = 2; drawn <= 28; drawn++)
                {
                    var before = PowerupState(lc);
                    Draw();
                    Assert.Equal(drawn, lc.numBallsStartedWith - lc.numBallsRemaining);
                    var expected = new int[9];
                    if (drawn % 7 == 0 && drawn / 7 <= picked.Length)
                    {
                        // Worked: with picks {3, 4, 5}, ball 14 releases picked[1] = 4, so both
                        // cards must show 2 more daubed numbers and nothing else changes. Type 2
                        // instead adds one ball to the start count, in slot 8.
                        int type = picked[drawn / 7 - 1];
                        if (type == 2)
                        {
                            expected[8] = 1;
                        }
                        else
                        {
                            expected[effects[type].Item1] = expected[4 + effects[type].Item1] = effects[type].Item2;
                        }
                    }
                    Assert.Equal(expected, PowerupState(lc).Zip(before, (a, b) => a - b));
                    // Free daubs were never called: the board ticks the drawn balls alone.
                    Assert.Equal(drawn, box.Count(b => ((GameObject)SceneKit.Get(b, "enabledGO")).activeSelf));
                }
            }
        }

        [Fact]
        public void EachDaubCollectsEveryPickupOnItsNumber()
        {
            StartHost();
            var lc = Play();
            var nums = lc.bingoCards[0].GetAllNumbers();
            // Each of the four numbers carries a pickup, and two of them also get a powerup bonus.
            // Daubing all four must count four daubs and give the totals below, bonuses included.
            var coin = nums.First(n => n.hasCoin);
            var key = nums.First(n => n.hasKey);
            var piece = nums.First(n => n.hasPuzzlePiece);
            var token = nums.First(n => n.hasLandToken);
            coin.SetPowerupBonus(0);
            piece.SetPowerupBonus(1);
            int daubs = lc.levelDaubs;
            foreach (var n in new[] { coin, key, piece, token })
            {
                n.SetDaubed(true, true);
            }
            Assert.Equal(daubs + 4, lc.levelDaubs);
            Assert.Equal(2 * GlobalDatabase.GetAsset().bingoGlobalDatabase.CoinCollectAmt, lc.levelCash);
            Assert.Equal(2, lc.levelKeys);
            Assert.Equal(1, lc.levelPuzzlePieces);
            Assert.Equal(1, lc.levelLandTokens);
        }

        [Fact]
        public void LandTokensClampAtAThousandAndUnlockLandOne()
        {
            StartHost();
            var s = GameVars.bingo.saveState;
            int Round(int tokensBefore)
            {
                // Round sets land 0's tokens, daubs every token on the cards, ends the round and
                // clicks through, then returns how many tokens were daubed.
                s.landTokens[0] = tokensBefore;
                var lc = Play();
                var tokens = lc.bingoCards.SelectMany(c => c.GetAllNumbers()).Where(n => n.hasLandToken).ToList();
                tokens.ForEach(n => n.SetDaubed(true, true));
                lc.SetLevelEndState();
                Run("click Round/PowerupHolder", "wait 0.1");
                return tokens.Count;
            }
            // There are two cards with NumLandTokensPerCard tokens each. Worked: 999 - k plus k
            // reaches 999 and unlocks nothing, while 1000 - k plus k reaches 1000 and unlocks land
            // 1.
            int k = 2 * GameVars_Bingo.NumLandTokensPerCard;
            Assert.Equal(k, Round(999 - k));
            Assert.Equal((999, 0, false), (s.landTokens[0], s.maxLandUnlocked, LevelCompleteStats.unlockedNewLand));
            Assert.Equal(k, Round(1000 - k));
            Assert.Equal((1000, 1, true), (s.landTokens[0], s.maxLandUnlocked, LevelCompleteStats.unlockedNewLand));
            // Later land-0 rounds keep land 1 unlocked and unlock nothing again.
            for (int i = 0; i < 2; i++)
            {
                // At 1000 tokens the cards carry none, so Round returns 0.
                Assert.Equal(0, Round(1000));
                Assert.Equal((1000, 1, false), (s.landTokens[0], s.maxLandUnlocked, LevelCompleteStats.unlockedNewLand));
            }
            s.maxLandUnlocked = 0; // a save from before the unlock: 999 plus the round's tokens clamps
            // 999 plus k clamps to 1000 and unlocks land 1 again, after which the land selection
            // hides land 1's lock.
            Assert.Equal(k, Round(999));
            Assert.Equal((1000, 1), (s.landTokens[0], s.maxLandUnlocked));
            Run("load UI_LandSelection", "wait 0.1");
            Assert.False(Commands.Find("LandSelection/Lands/Land[1]/Lock").activeSelf);
        }

        [Fact]
        public void LevelsUnlockAtTheirBingoThresholdAndTheHighestGlows()
        {
            StartHost();
            // Levels 0 to 9 sit on Map[1] and levels 10 to 19 on Map[0]; level 12, for example, is
            // Map[0]/Level[2].
            UI_LevelSelectButton Level(int i) => Find<UI_LevelSelectButton>($"LevelSelect/Scroll/Content/Map[{1 - i / 10}]/Level[{i % 10}]");
            // settings_2cards: level 1 needs 2 bingos, level 2 needs 4 (4.4), level 3 needs 7 (7.22).
            GameVars.bingo.SetNumBingos(6);
            Run("load UI_BingoGameLevelSelect", "wait 0.1");
            // With 6 bingos level 1's prize can be claimed, and level 2 is open and glows as the
            // highest reached. Level 3 shows its lock and count, and only the first locked level
            // shows a count.
            Assert.True(Level(1).prizeIsAvailable);
            Assert.False(Level(2).locked || Level(2).prizeIsAvailable);
            Assert.True(Level(2).glowGO.activeSelf);
            Assert.True(Level(3).locked && Level(3).lockedGO.activeSelf && Level(3).numToUnlockGO.activeSelf);
            Assert.False(Level(4).numToUnlockGO.activeSelf);

            // A seventh bingo opens level 3, which takes the glow, and level 2's prize becomes
            // claimable.
            GameVars.bingo.SetNumBingos(7);
            Run("load UI_BingoGameLevelSelect", "wait 0.1");
            Assert.False(Level(3).locked);
            Assert.True(Level(3).glowGO.activeSelf && Level(2).prizeIsAvailable);

            GameVars.bingo.SetNumBingos(100000);
            Run("load UI_BingoGameLevelSelect", "wait 1.2");
            // With far more bingos than any level needs, all 20 prizes are claimable, no level
            // glows and the quest-complete panel shows.
            Assert.All(Enumerable.Range(0, 20), i => Assert.True(Level(i).prizeIsAvailable && !Level(i).glowGO.activeSelf));
            Assert.True(Commands.Find("LevelSelect/QuestComplete/Inner").activeSelf);
        }

        [Fact]
        public void PowerupSwapsCostMoreEachTimeAndPickByFrequency()
        {
            StartHost();
            GameVars.AddCash(160);
            Run("load UI_Powerups", "wait 0.1");
            var items = GlobalDatabase.GetAsset().powerupDatabase.items;
            var selection = Find<UI_Powerups>("Powerups").powerupSelection;
            // Each powerup index appears in the slot selection as many times as its frequency.
            Assert.Equal(items.Select(p => p.frequency), items.Select((p, i) => selection.Count(x => x == i)));

            // settings_2cards swap costs: 50, 100, 200; a second tap while spinning pays nothing.
            const string Slot = "click Powerups/Slots/Slot[0]";
            var slot = Find<PowerupSelected>("Powerups/Slots/Slot[0]");
            // Worked: 160 - 50 leaves 110, and the second tap during the spin pays nothing. The
            // next swap costs 100 and leaves 10, below the third cost of 200, so the slot shows
            // not-enough-cash and its button turns off.
            Run(Slot, Slot);
            Assert.Equal(110, GameVars.GetCash());
            Run("wait 1.1");
            Assert.Contains(slot.pickedPowerup, selection);
            Assert.Equal("100", slot.powerupPriceText.text);
            Run(Slot, "wait 1.1", Slot, "wait 0.1");
            Assert.Equal(10, GameVars.GetCash());
            Assert.True(slot.notEnoughCashGO.activeSelf);
            Assert.False(slot.button.interactable);
            // Topping up to 200 re-enables the button within a frame. The third swap spends all of
            // it, and after three swaps the slot offers no more buying.
            GameVars.AddCash(190);
            Run("wait 0.05");
            Assert.True(slot.button.interactable && !slot.notEnoughCashGO.activeSelf);
            Run(Slot, "wait 1.1");
            Assert.Equal(0, GameVars.GetCash());
            Assert.Equal(3, slot.numSwapsDone);
            Assert.False(slot.button.interactable || slot.buyGO.activeSelf);
            // The screen set up again starts each slot afresh at the first cost.
            Run("call Powerups UI_Powerups.InitScreen");
            Assert.Equal((0, "50"), (slot.numSwapsDone, slot.powerupPriceText.text));
        }

        [Fact]
        public void WheelPaysTheSegmentItStopsOnToTheCurrentLand()
        {
            StartHost();
            Run("load pop_scene_wheeloffortune", "wait 0.1");
            var s = GameVars.bingo.saveState;
            // Stops at an angle: 30 degrees a segment, segment 0 centred on 0; the host's wheel: cash 100,
            // treasure 1, bingo 1, ..., bingo 2 at 5.
            string Stop(int angle)
            {
                // Stop zeroes the speed, sets the angle and lets a tick pass. It then switches the
                // wheel to state 2 and, after another tick, returns the popup amount.
                Run("set Wheel UI_WheelOfFortune.vel 0", "set Wheel UI_WheelOfFortune.angle " + angle, "wait 0.02", "set Wheel UI_WheelOfFortune.state 2", "wait 0.02");
                return Find<TMPro.TextMeshProUGUI>("Wheel/Popup/Amount").text;
            }
            Assert.Equal("x100", Stop(0));
            Assert.Equal(100, s.cash);
            // 375 wraps to 15, the edge between segments 0 and 1, and pays segment 1's treasure.
            Assert.Equal("x1", Stop(375));
            Assert.Equal(1, s.numTreasureOwned);
            // At land 0 a bingo segment adds to numBingos and numBingos_path2. At land 1 the 2 of
            // segment 5 (150 / 30) goes to paths 3 and 4 and leaves numBingos at 1.
            Stop(60);
            Assert.Equal((1, 1, 0, 0), (s.numBingos, s.numBingos_path2, s.numBingos_path3, s.numBingos_path4));
            GameVars.bingo.SetCurrentLand(1);
            Assert.Equal("x2", Stop(150));
            Assert.Equal((1, 1, 2, 2), (s.numBingos, s.numBingos_path2, s.numBingos_path3, s.numBingos_path4));
            // The single file in the save folder, read back, already holds the land-1 bingos.
            var saved = new SaveState_GameVars();
            saved.FromJson(File.ReadAllText(Directory.GetFiles(saveDir).Single()));
            Assert.Equal(2, saved.numBingos_path4);
            // The stop pays the segment its last step reaches: from 14.9 at 8 a second, past 15.
            Run("set Wheel UI_WheelOfFortune.angle 14.9", "wait 0.02", "set Wheel UI_WheelOfFortune.vel 8", "set Wheel UI_WheelOfFortune.state 2", "wait 0.02");
            Assert.Equal(("x1", 2), (Find<TMPro.TextMeshProUGUI>("Wheel/Popup/Amount").text, s.numTreasureOwned));
        }

        [Fact]
        public void ChestsCostAKeyEachAndReshuffleAfterSix()
        {
            StartHost();
            var s = GameVars.bingo.saveState;
            s.numKeys = 7;
            Run("load UI_LevelOver", "wait 1.6");
            const string Chest = "LevelOver/Treasures/Chests/Chest";
            var chests = Enumerable.Range(0, 6).Select(i => Find<UI_Treasures_ChestItem>($"{Chest}[{i}]")).ToList();
            void Open(int i) => Run($"click {Chest}[{i}]");
            // A second tap on an open chest costs nothing: 7 keys drop to 6 after Open(0) twice,
            // and to 1 once all six are open.
            Open(0);
            Open(0);
            Assert.Equal(6, s.numKeys);
            for (int i = 1; i < 6; i++)
            {
                Open(i);
            }
            Assert.Equal(1, s.numKeys);
            Assert.All(chests, c => Assert.True(c.isOpen));
            // Six chests hold the six rewards once each: three coin rolls, two piece rolls, a treasure.
            var won = Enumerable.Range(0, 6).Select(i => (icon: Find<Image>($"{Chest}[{i}]/OpenFull/Icon").sprite.name,
                amount: Find<TMPro.TextMeshProUGUI>($"{Chest}[{i}]/OpenFull/Amount").text)).ToList();
            // The save starts with no cash or pieces, so the coin and piece amounts shown must
            // equal the saved totals.
            Assert.Equal(3, won.Count(w => w.icon == "reward_coins"));
            Assert.Equal(2, won.Count(w => w.icon == "reward_pieces"));
            Assert.Equal(s.cash, won.Where(w => w.icon == "reward_coins").Sum(w => int.Parse(w.amount)));
            Assert.Equal(s.numPuzzlePiecesOwned, won.Where(w => w.icon == "reward_pieces").Sum(w => int.Parse(w.amount)));
            Assert.Equal(1, s.numTreasureOwned);
            // Within 2.1 s the six chests close for a new shuffle, and the close button is hidden
            // while a key is left. The last key opens chest 2, chest 3 then stays shut, and close
            // is offered.
            Run("wait 2.1");
            Assert.All(chests, c => Assert.False(c.isOpen));
            Assert.False(Commands.Find("LevelOver/Treasures/ButtonClose").activeSelf);
            Open(2);
            Open(3);
            Assert.Equal(0, s.numKeys);
            Assert.False(chests[3].isOpen);
            Assert.True(Commands.Find("LevelOver/Treasures/ButtonClose").activeSelf);
        }

        [Fact]
        public void PictureRevealRestoresSavedPiecesAndMovesToTheNextPicture()
        {
            GameVars.bingo.saveState.numPuzzlePiecesOwned = 3;
            GameVars.bingo.GetCurrentImageRevealedItems().AddRange(new[] { 1, 2 });
            // The save is written and the cached state dropped, so the level-over board must
            // rebuild its revealed pieces from disk.
            SaveData.LocalSaveAll();
            GameVars.bingo = null;
            StartHost();
            Run("load UI_LevelOver", "wait 1.6");
            // Picture 0 is 2 x 2, pieces numbered row by row.
            bool[] Revealed() => new[] { "0_0", "1_0", "0_1", "1_1" }.Select(p => Find<UI_PicReveal_JigsawPiece>("LevelOver/PicReveal/Grid/piece_" + p).isRevealed).ToArray();
            // Pieces 1 and 2 are restored; the names give column then row, so piece 0 is 0_0 and
            // piece 3 is 1_1.
            Assert.Equal(new[] { false, true, true, false }, Revealed());
            Run("click LevelOver/PicReveal/Grid/piece_0_0/Inner");
            Assert.Equal(new[] { 1, 2, 0 }, GameVars.bingo.GetCurrentImageRevealedItems());
            // Piece 3 completes picture 0, and 3 pieces less 2 leaves 1. The save moves to picture
            // 1 with an empty revealed list, and after 2.1 s the board shows the new picture with
            // nothing revealed.
            Run("click LevelOver/PicReveal/Grid/piece_1_1/Inner");
            Assert.Equal(1, GameVars.bingo.saveState.numPuzzlePiecesOwned);
            var saved = new SaveState_GameVars();
            saved.FromJson(File.ReadAllText(Directory.GetFiles(saveDir).Single()));
            Assert.Equal(1, saved.currentImageBeingRevealed);
            Assert.Equal(0, saved.currentImageRevealedItems.Count);
            Run("wait 2.1");
            Assert.Equal(new bool[4], Revealed());

            // The last picture (6 x 6) done with a piece left: close is offered, and a board opened
            // again past it has no pieces for apply-all.
            GameVars.bingo.SetCurrentImageBeingRevealed(19);
            GameVars.bingo.GetCurrentImageRevealedItems().AddRange(Enumerable.Range(0, 35));
            GameVars.bingo.saveState.numPuzzlePiecesOwned = 2;
            Run("load UI_LevelOver", "wait 1.6", "click LevelOver/PicReveal/Grid/piece_5_5/Inner", "wait 2.1");
            Assert.Equal(20, GameVars.bingo.GetCurrentImageBeingRevealed());
            Assert.True(Commands.Find("LevelOver/PicReveal/ButtonClose").activeSelf);
            // Re-initialising the board past the last picture must let apply-all run without an
            // error in the log.
            Run("load UI_LevelOver", "wait 1.6", "call LevelOver/PicReveal UI_PicReveal.InitFromController");
            Assert.DoesNotContain("error", Run("click LevelOver/PicReveal/ButtonApplyAll", "wait 0.1"));
        }

        [Fact]
        public void LoadingASaveOverwritesOnlyTheKeysItHolds()
        {
            GameVars.bingo.saveState.cash = 5;
            SaveData.LocalSaveAll();
            // An older save holding two keys: the rest keep their start values (call speed starts at 1).
            File.WriteAllText(Directory.GetFiles(saveDir).Single(), "{\"cash\":77,\"landTokens\":{\"def\":0,\"list\":[400]}}");
            GameVars.bingo = null;
            var s = GameVars.bingo.saveState;
            Assert.Equal(77, s.cash);
            Assert.Equal(400, s.landTokens[0]);
            Assert.Equal(1, s.currentCallSpeedIndex);
            // A file cut off part way is refused whole: nothing of it is loaded.
            File.WriteAllText(Directory.GetFiles(saveDir).Single(), "{\"cash\": 42, \"currentLanguage\": 2");
            GameVars.bingo = null;
            Assert.Equal((0, Localization_Language.English), (GameVars.bingo.saveState.cash, GameVars.bingo.saveState.currentLanguage));
            s.numKeys = 5;
            // FromJson on a live state changes only the keys in the text: cash becomes 9, while
            // keys and land tokens keep 5 and 400.
            s.FromJson("{\"cash\":9}");
            Assert.Equal((9, 5, 400), (s.cash, s.numKeys, s.landTokens[0]));
        }

        [Fact]
        public void SerializableArraysPadWithTheirDefaultUpToTheIndex()
        {
            var bools = new SerializableBoolArray { def = true };
            bools.list.Add(false);
            // Reading index 3 gives the default true, and writing index 5 fills indexes 1 to 4
            // with it.
            Assert.True(bools[3]);
            bools[5] = false;
            Assert.Equal(new[] { false, true, true, true, true, false }, bools.list);
            var ints = new SerializableIntArray { def = 7 };
            ints[2] = 1;
            Assert.Equal(new[] { 7, 7, 1 }, ints.list);
            Assert.Equal(7, ints[4]);
            // Count is 5 after the read of index 4, so a read past the end pads the list just as a
            // write does.
            Assert.Equal(5, ints.Count);
            // A negative index throws ArgumentOutOfRangeException instead of padding.
            Assert.Throws<ArgumentOutOfRangeException>(() => ints[-1]);
        }

        [Fact]
        public void TranslationsFallBackToEnglishThenToTheKey()
        {
            var db = LocalizationDatabase.GetAsset();
            Assert.Equal("Félicitations !", db.TranslateString("loctxt_congrats", Localization_Language.French));
            // Spanish has no entry for this key and falls back to English, and an unknown key
            // comes back unchanged. Without a language argument, the current language (here
            // German) is used.
            Assert.Equal("Congratulations!", db.TranslateString("loctxt_congrats", Localization_Language.Spanish));
            Assert.Equal("loctxt_no_such_text", db.TranslateString("loctxt_no_such_text", Localization_Language.German));
            GameVars.SetCurrentLanguage(Localization_Language.German);
            Assert.Equal("Glückwunsch!", db.TranslateString("loctxt_congrats"));
        }
    }
}
