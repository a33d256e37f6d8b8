/*
 * Builds the bingo round in code. Register passes the scene name and Build to Reg. Build makes the
 * shared prefabs once, then the camera, the LevelController_Bingo and the parts it drives,
 * assigning most of them straight to the controller's fields. Card lays out one card and attaches
 * the line definitions from Lines and Line; BallsHolder, Board, PowerupHolder and StatCards each
 * return one configured component, while Countdown writes to the controller itself. The prefab
 * fields are static, so every build in the process shares them, and only MakePrefabs sets them.
 * Curve and Anim turn plain numbers into animation curves and clips.
 */
using System.Collections.Generic;
using UnityEngine;
using static BingoHost.SceneKit;
using static BingoHost.Scenes;

namespace BingoHost
{
    // "pop_scene_game_traditional": the bingo round. Two- and four-card layouts of the 5 x 5 card, the
    // 75-ball rack, both called-numbers boards, the powerup wheel, countdown, stat cards, HUD, audio.
    // Prefabs (card number, line popups, ball, board item, XP popup, key particles) live outside the scene.
    public static class RoundScene
    {
        /// <summary>
        /// Used for both card dimensions, the length of every line and the header loop, so Letters
        /// needs at least Grid entries.
        /// </summary>
        const int Grid = 5;

        /// <summary>
        /// These are created once by MakePrefabs and reused by later builds; Card, BallsHolder and
        /// Board read them, so they must be set before those helpers run.
        /// </summary>
        static BingoCardNumber numberPrefab;
        static Card_BingoLinePopup[] popupPrefabs;
        static BingoBall ballPrefab;
        static AllNumbersBoxItem boardItemPrefab;
        static Pop_BingoCardXpPopup xpPopupPrefab;
        static GameObject keyParticlesPrefab;

        /// <summary>
        /// Column headers, also used to build the ball letter sprite names, in column order.
        /// </summary>
        static readonly string[] Letters = { "B", "I", "N", "G", "O" };

        /// <summary>
        /// Passed as the trailing list of names to AudioGroup for the level controller.
        /// </summary>
        static readonly string[] AudioKeys =
        {
            "PlayGame", "Caller", "BallAppear_BingoLetter", "BallAppear_Number", "Do_Daub", "LevelWon",
            "Accept_Powerup_Gems", "Accept_Powerup_Coins", "Accept_Powerup_XP", "Accept_Powerup_FreeNumbers",
        };

        public static void Register() => Reg("pop_scene_game_traditional", Build);

        static void Build()
        {
            EnsurePersistent();
            // Only numberPrefab is tested, which is enough because a single MakePrefabs call
            // assigns all six prefab fields; later builds skip straight to the scene.
            if (numberPrefab == null)
            {
                MakePrefabs();
            }
            var root = Root("Round");
            var t = root.transform;

            // An orthographic camera of size 10, pulled back to z = -10 so objects at z = 0 sit in
            // front of it.
            var cam = Add<Camera>("Camera", t);
            cam.gameObject.tag = "MainCamera";
            cam.orthographic = true;
            cam.orthographicSize = 10f;
            cam.transform.localPosition = new Vector3(0f, 0f, -10f);
            // The fit component gets the camera, a marker at x = -5.4 and a size range of 8 to 12.
            var fit = Add<CameraSizeBodger>("CameraFit", t);
            var fitMarker = Add<CameraSizeBodgerObject>("CameraFitMarker", t);
            fitMarker.transform.localPosition = new Vector3(-5.4f, 0f, 0f);
            Set(fit, "cam", cam);
            Set(fit, "testObject", fitMarker);
            Set(fit, "minCamSize", 8f);
            Set(fit, "maxCamSize", 12f);

            var lc = Add<LevelController_Bingo>("LevelController", t);
            Set(lc, "cameraGO", cam);
            lc.bingoInfo = Add<BingoInfo>("BingoInfo", t);
            lc.audioGroup = AudioGroup(t, "Audio", AudioKeys);

            // Background picture on a camera canvas, moved to a random height each round.
            var canvasGO = Obj("BackgroundCanvas", t);
            Add<RectTransform>(canvasGO);
            var canvas = Add<Canvas>(canvasGO);
            canvas.worldCamera = cam;
            var bg = Img("BackgroundImage", canvasGO.transform, "round_background");
            Add<RectTransform>(bg.gameObject);
            lc.backgroundImageParentCanvas = canvas;
            lc.backgroundImageTransform = bg.transform;
            // The two bounds given for the background height are -1 and 1.
            lc.backgroundImagePosA = -1f;
            lc.backgroundImagePosB = 1f;
            var zone = Add<Pop_ZoneBackgroundLoaderInGame>("ZoneBackgroundLoader", t);
            Set(zone, "zoneBaseName", "ZoneBackground");

            // Two cards side by side; four cards on a strip the scroll toggle slides by one page.
            var holder2 = Obj("Cards2", t);
            holder2.transform.localPosition = new Vector3(0f, -4f, 0f);
            // Two cards 5.6 apart and centred: x = -2.8 and 2.8.
            lc.bingoCards2 = new[] { Card(holder2.transform, -2.8f), Card(holder2.transform, 2.8f) };
            var holder4 = Obj("Cards4", t);
            holder4.transform.localPosition = new Vector3(0f, -4f, 0f);
            Add<MultiCardScrollDragger>(holder4);
            var strip = Obj("Strip", holder4.transform);
            var cards4 = new BingoCard[4];
            for (int i = 0; i < 4; i++)
            {
                // Four cards at the same 5.6 pitch: x = -2.8, 2.8, 8.4 and 14.0, so the first two
                // match the two-card layout.
                cards4[i] = Card(strip.transform, -2.8f + 5.6f * i);
            }
            lc.bingoCards4_all = cards4;
            lc.bingoCardHolder2 = holder2;
            lc.bingoCardHolder4_all = holder4;
            var scroll = Add<MultiCardScrollController>("ScrollToggle", holder4.transform);
            scroll.transform.localPosition = new Vector3(0f, 3.2f, 0f);
            Set(scroll, "arrowSprite", Spr("Arrow", scroll.transform, "scroll_arrow"));
            Set(scroll, "cardHolderGO", strip);
            // The second position, -11.2, is two card pitches of 5.6.
            Set(scroll, "yPositions", new[] { 0f, -11.2f });
            Set(scroll, "helpInfoGO", Tmp("ScrollHelp", scroll.transform, "loctxt_scroll_cards").gameObject);
            lc.scrollController = scroll;

            lc.ballsHolder = BallsHolder(t);
            // Both boards share one position, 75 numbers and 5 grids; they differ in mode and grid
            // spacing, 4.1 for mode 0 and 2.7 for mode 1.
            lc.allNumbersBox1 = Board(t, "NumbersBoard1", 0, new Vector2(0.5f, 0.5f), new Vector2(4.1f, 0f));
            lc.allNumbersBox2 = Board(t, "NumbersBoard2", 1, new Vector2(0.5f, 0.5f), new Vector2(2.7f, 0f));
            lc.powerupHolder = PowerupHolder(t);
            Countdown(t, lc);
            lc.statCards = StatCards(t);

            var hud = Add<HUDControllerScript>("HUD", t);
            // The HUD sits at y 9 and holds a coin icon and the cash text.
            hud.transform.localPosition = new Vector3(0f, 9f, 0f);
            hud.hud_bingo = Add<HUD_Bingo>("HUD_Bingo", hud.transform);
            Spr("CoinIcon", hud.hud_bingo.transform, "hud_coin");
            Set(hud.hud_bingo, "cashText", Tmp("Cash", hud.hud_bingo.transform));

            // The caller, the two level info texts and the lucky charm are placed across the top,
            // between y 7 and y 9.
            lc.callerSpriteRenderer = Spr("Caller", t, "caller_0");
            lc.callerSpriteRenderer.transform.localPosition = new Vector3(-4f, 7f, 0f);
            lc.levelInfoTextA = Tmp("LevelInfoA", t);
            lc.levelInfoTextA.transform.localPosition = new Vector3(-3f, 9f, 0f);
            lc.levelInfoTextB = Tmp("LevelInfoB", t);
            lc.levelInfoTextB.transform.localPosition = new Vector3(3f, 9f, 0f);
            lc.luckyCharmGO = Spr("LuckyCharm", t, "lucky_charm").gameObject;
            lc.luckyCharmGO.transform.localPosition = new Vector3(4.5f, 8f, 0f);
            // The controller gets the shared prefab objects built in MakePrefabs.
            lc.bingoCardXpPopupPrefab = xpPopupPrefab;
            lc.keyParticleSystem = keyParticlesPrefab;
            lc.failParticleSystem = Spr("FailParticles", t, "fx_fail").gameObject;
            // Both effect objects start inactive.
            lc.failParticleSystem.SetActive(false);
            lc.powerupParticleSystem = Spr("PowerupParticles", t, "fx_powerup").gameObject;
            lc.powerupParticleSystem.SetActive(false);

            // Quick start (the round loaded directly): land 0, two-card path, 30 balls, three powerups;
            // autoplay (off) picks its own powerups by mode 2.
            Set(lc, "quickStart_numBalls", 30);
            Set(lc, "quickStart_numLandTokensPerCard", 3);
            Set(lc, "quickStart_powerupSelectMode", 2);
            Set(lc, "quickStart_powerups", new List<int> { 0, 3, 5 });
            lc.autoPlay_MaxRounds = 5;
        }

        static BingoCard Card(Transform parent, float x)
        {
            var card = Add<BingoCard>("Card", parent);
            card.transform.localPosition = new Vector3(x, 0f, 0f);
            Spr("Back", card.transform, "card_back");
            var flash = Spr("Flash", card.transform, "card_flash");
            // The flash starts fully transparent.
            flash.color = new Color(1f, 1f, 1f, 0f);
            Set(card, "coverFlash", flash);
            // The pulse rises from 0 to 1 at time 0.3 and falls back to 0 at time 1.
            Set(card, "pulseAnimCurve", Curve(0f, 0f, 0.3f, 1f, 1f, 0f));
            Set(card, "cardNumberPrefab", numberPrefab);
            card.gridW = Grid;
            card.gridH = Grid;
            // 15 numbers per column group, which across 5 columns gives the 75 numbers of the rack
            // and boards.
            card.numBallNumbersPerColumnGroup = 15;
            card.spacingX = 1f;
            card.spacingY = -0.9f;
            card.cardNumberScale = 0.95f;
            // An x offset of -2 with spacing 1 matches the header letters placed at -2 + col
            // below; the y offset of 1.6 with a negative spacing puts the rows under the letters
            // at 2.6.
            card.gridOffsetX = -2f;
            card.gridOffsetY = 1.6f;
            // Each card gets its own list from Lines.
            Set(card, "bingoLines", Lines());
            Set(card, "bingoPopupPrefabs", popupPrefabs);
            for (int col = 0; col < Grid; col++)
            {
                Tmp("Letter", card.transform, Letters[col]).transform.localPosition = new Vector3(-2f + col, 2.6f, 0f);
            }
            return card;
        }

        // The 12 lines of a 5 x 5 card: 5 rows, 5 columns, 2 diagonals; cells are (x, y).
        static List<BingoLineDef> Lines()
        {
            var lines = new List<BingoLineDef>();
            for (int i = 0; i < Grid; i++)
            {
                // The lambda captures i, which C# shares across all iterations of a for loop; it
                // still yields the right row because Line calls it at once, before i changes. Row
                // 1 is the cells (0, 0) to (4, 0).
                lines.Add(Line("Row " + (i + 1), x => new IntVector2(x, i)));
            }
            for (int i = 0; i < Grid; i++)
            {
                // Column i keeps x fixed at i while y runs from 0 to 4.
                lines.Add(Line("Column " + (i + 1), y => new IntVector2(i, y)));
            }
            lines.Add(Line("Diagonal 1", k => new IntVector2(k, k)));
            // The second diagonal runs from (0, 4) to (4, 0).
            lines.Add(Line("Diagonal 2", k => new IntVector2(k, Grid - 1 - k)));
            return lines;
        }

        static BingoLineDef Line(string name, System.Func<int, IntVector2> cell)
        {
            var line = new BingoLineDef { name = name, cells = new List<IntVector2>() };
            // Cells are stored in k order, from 0 to Grid - 1.
            for (int k = 0; k < Grid; k++)
            {
                line.cells.Add(cell(k));
            }
            return line;
        }

        static BingoBallsHolder BallsHolder(Transform parent)
        {
            var h = Add<BingoBallsHolder>("Balls", parent);
            h.transform.localPosition = new Vector3(0f, 5f, 0f);
            var marker = Obj("RackMarker", h.transform);
            // The rack marker sits 3.5 left of the holder, with a rack offset of 1.3 and a scale
            // of 1.
            marker.transform.localPosition = new Vector3(-3.5f, 0f, 0f);
            Set(h, "ballPrefab", ballPrefab);
            h.inRackMarker = marker.transform;
            h.inRackScale = 1f;
            h.inRackOffset = 1.3f;
            return h;
        }

        static AllNumbersBox Board(Transform parent, string name, int mode, Vector2 itemSpacing, Vector2 gridSpacing)
        {
            var b = Add<AllNumbersBox>(name, parent);
            b.transform.localPosition = new Vector3(-5f, 2.8f, 0f);
            var items = Obj("Items", b.transform);
            Set(b, "mode", mode);
            // 75 numbers spread over 5 grids.
            Set(b, "maxNumbers", 75);
            Set(b, "numGrids", 5);
            Set(b, "secondLineXOffset", 0.25f);
            Set(b, "boxItemPrefab", boardItemPrefab);
            Set(b, "boxItemScale", 0.45f);
            Set(b, "itemSpacing", itemSpacing);
            Set(b, "gridSpacing", gridSpacing);
            Set(b, "itemsHolderGO", items);
            return b;
        }

        // The wheel: 7 segments light one per ball; the middle shows the coming powerup, then the
        // balls left, then "Game Over in Ns". A tap on it at the end finishes the round.
        static BingoPowerupHolder PowerupHolder(Transform parent)
        {
            var p = Add<BingoPowerupHolder>("PowerupHolder", parent);
            p.transform.localPosition = new Vector3(3.5f, 7f, 0f);
            p.segsRadius = 1f;
            p.angOffset = 90f;
            p.scale = 1f;
            var balls = Obj("BallsArea", p.transform);
            Set(p, "numBallsRemainingText", Tmp("BallsRemaining", balls.transform));
            var powerups = Obj("PowerupsArea", p.transform);
            Set(p, "powerupSprite", Spr("Powerup", powerups.transform, "powerup_none"));
            var segs = new PowerupHolderSegment[7];
            for (int i = 0; i < 7; i++)
            {
                var seg = Add<PowerupHolderSegment>("Segment", powerups.transform);
                // Segments start at angOffset, 90 degrees or straight up, and step 360 / 7, about
                // 51.4 degrees, counterclockwise; i = 0 sits at (0, 1) times segsRadius.
                float a = Mathf.Deg2Rad * (p.angOffset + 360f / 7f * i);
                seg.transform.localPosition = new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0f) * p.segsRadius;
                // Each segment is turned one step further than its position angle: i + 1 steps of
                // 360 / 7.
                seg.transform.localRotation = Quaternion.Euler(0f, 0f, 360f / 7f * (i + 1));
                Set(seg, "sr", Add<SpriteRenderer>(seg.gameObject));
                // The sprite goes on the same SpriteRenderer just given to the segment as sr.
                seg.GetComponent<SpriteRenderer>().sprite = Sprite("powerup_segment");
                segs[i] = seg;
            }
            Set(p, "segmentSprites", segs);
            var over = Obj("LevelOverArea", p.transform);
            Set(p, "levelOverText", Tmp("LevelOverText", over.transform));
            Set(p, "ballsAreaGO", balls);
            Set(p, "powerupsAreaGO", powerups);
            Set(p, "levelOverAreaGO", over);
            // The balls and level-over areas start hidden, leaving only the powerups area active
            // at build.
            balls.SetActive(false);
            over.SetActive(false);
            return p;
        }

        // Countdown 3-2-1-go: index 0 is "go", 3 shows first.
        static void Countdown(Transform parent, LevelController_Bingo lc)
        {
            var cd = Obj("Countdown", parent);
            lc.pregameCountdownGO = cd;
            lc.pregameCountdownBackgroundSR = Spr("Background", cd.transform, "countdown_background");
            // The countdown background starts fully transparent.
            lc.pregameCountdownBackgroundSR.color = new Color(1f, 1f, 1f, 0f);
            var numbers = new CountdownNumber[4];
            for (int i = 0; i < 4; i++)
            {
                var n = Add<CountdownNumber>("Count" + i, cd.transform);
                Set(n, "scaleCurve", Curve(0f, 0f, 0.6f, 1.2f, 1f, 1f));
                var sr = Add<SpriteRenderer>(n.gameObject);
                // Index 0 uses "countdown_go"; indexes 1 to 3 use "countdown_1" to "countdown_3".
                sr.sprite = Sprite(i == 0 ? "countdown_go" : "countdown_" + i);
                // Each renderer starts disabled, and the whole countdown object is deactivated
                // after the loop.
                sr.enabled = false;
                Set(n, "spriteRenderer", sr);
                numbers[i] = n;
            }
            lc.pregameCountdownSpriteGOs = numbers;
            cd.SetActive(false);
        }

        static IngameStatCards StatCards(Transform parent)
        {
            var s = Add<IngameStatCards>("StatCards", parent);
            s.transform.localPosition = new Vector3(0f, 1f, 0f);
            string[] names = { "Lines", "Keys", "Coins", "PuzzlePieces" };
            s.cards = new IngameStatCard[4];
            for (int i = 0; i < 4; i++)
            {
                var c = Add<IngameStatCard>(names[i], s.transform);
                // Cards sit 2 apart at x = -3, -1, 1 and 3; their icons are "stat_lines",
                // "stat_keys", "stat_coins" and "stat_puzzlepieces".
                c.transform.localPosition = new Vector3(-3f + 2f * i, 0f, 0f);
                Spr("Icon", c.transform, "stat_" + names[i].ToLowerInvariant());
                Set(c, "amountText", Tmp("Amount", c.transform, "0"));
                s.cards[i] = c;
            }
            return s;
        }

        static void MakePrefabs()
        {
            // The card number prefab has a back, a number sprite, a check holder with its dauber,
            // and one sprite per marker a cell can show.
            numberPrefab = Prefab<BingoCardNumber>("CardNumber", n =>
            {
                var t = n.transform;
                Spr("Back", t, "card_cell");
                var text = Obj("TextSprite", t);
                Set(n, "textSpriteGO", text);
                Set(n, "numberText_SPR", Spr("Number", text.transform, "number_none"));
                var holder = Obj("CheckHolder", t);
                Set(n, "checkHolderGO", holder);
                var check = Spr("Check", holder.transform, "dauber");
                Set(n, "checkSpriteRenderer", check);
                Set(n, "checkGO", check.gameObject);
                Set(n, "offLineByOneGO", Spr("OffByOne", t, "card_off_by_one").gameObject);
                Set(n, "keyGO", Spr("Key", t, "card_key").gameObject);
                Set(n, "landToken_SPR", Spr("LandToken", t, "card_land_token"));
                Set(n, "instantBingo_SPR", Spr("InstantBingo", t, "card_instant_bingo"));
                Set(n, "puzzlePiece_SPR", Spr("PuzzlePiece", t, "card_puzzle_piece"));
                Set(n, "bingo_SPR", Spr("BingoMark", t, "card_bingo"));
                Set(n, "powerupBonus_SPR", Spr("PowerupBonus", t, "powerup_none"));
                Set(n, "coin_SPR", Spr("Coin", t, "card_coin"));
                Set(n, "bingoSprites", new[] { Sprite("card_bingo_instant"), Sprite("card_bingo") });
                Set(n, "checkAnimCurve", Curve(0f, 0f, 0.6f, 1.25f, 1f, 1f));
                Set(n, "daubMoveVelCurve", Curve(0f, 0f, 1f, 1f));
                Set(n, "checkTimerMax", 0.3f);
                Set(n, "checkAlphaTimerMax", 0.2f);
            });

            popupPrefabs = new Card_BingoLinePopup[3];
                        for (int i = 0; i < 3; i++)
            {
                // name is declared inside the loop body, so each lambda captures its own value:
                // popup 1 uses "BingoPopup1" for its object and clip and "bingopopup1" for its
                // banner sprite, whenever Prefab runs the lambda.
                string name = "BingoPopup" + (i + 1);
                popupPrefabs[i] = Prefab<Card_BingoLinePopup>(name, p =>
                {
                    Spr("Banner", p.transform, name.ToLowerInvariant());
                    // Each popup clip lasts 2.5 s.
                    Set(p, "anim", Anim(p.gameObject, name, 2.5f));
                });
            }

            ballPrefab = Prefab<BingoBall>("Ball", b =>
            {
                var inner = Obj("Inner", b.transform);
                Set(b, "innerGO", inner);
                Set(b, "ballSprite", Spr("Back", inner.transform, "ball_back"));
                Set(b, "ballOverlaySprite", Spr("Overlay", inner.transform, "ball_overlay"));
                Set(b, "numberText_SPR", Spr("Number", inner.transform, "number_none"));
                Set(b, "letterSPR", Spr("Letter", inner.transform, "letter_none"));
                var letters = new Sprite[5];
                for (int i = 0; i < 5; i++)
                {
                    // Sprites "letter_B" to "letter_O", in column order.
                    letters[i] = Sprite("letter_" + Letters[i]);
                }
                Set(b, "BINGO_Sprites", letters);
                Set(b, "ballTextColor_Number", new Color(0.1f, 0.1f, 0.1f, 1f));
                Set(b, "revealScaleCurve", Curve(0f, 0f, 0.7f, 1.15f, 1f, 1f));
                Set(b, "revealTime", 0.4f);
                Set(b, "moveTime", 0.3f);
                Set(b, "moveOffTime", 0.3f);
            });

            boardItemPrefab = Prefab<AllNumbersBoxItem>("BoardItem", item =>
            {
                var t = item.transform;
                Set(item, "backSpriteRenderer", Spr("Back", t, "board_item"));
                Set(item, "numberSpriteRenderer", Spr("Number", t, "number_none"));
                Set(item, "enabledGO", Spr("Called", t, "board_called").gameObject);
                Set(item, "disabledGO", Spr("NotCalled", t, "board_not_called").gameObject);
                // Five text colours for the board items.
                Set(item, "textColors", new[]
                {
                    new Color(0.2f, 0.4f, 1f, 1f), new Color(1f, 0.3f, 0.3f, 1f), new Color(1f, 1f, 1f, 1f),
                    new Color(0.3f, 0.9f, 0.3f, 1f), new Color(1f, 0.8f, 0.2f, 1f),
                });
            });

            xpPopupPrefab = Prefab<Pop_BingoCardXpPopup>("XpPopup", x =>
            {
                var inner = Obj("Inner", x.transform);
                Set(x, "innerGO", inner);
                Set(x, "spriteRenderer", Spr("Icon", inner.transform, "xp_popup"));
                Set(x, "amountText", Tmp("Amount", inner.transform));
                Set(x, "xScale", Curve(0f, 0f, 0.2f, 1.2f, 1f, 1f));
                Set(x, "yScale", Curve(0f, 0f, 0.25f, 1.2f, 1f, 1f));
                Set(x, "yMove", Curve(0f, 0f, 1f, 1f));
                // Alpha holds at 1 until time 0.7, then fades to 0 at time 1.
                Set(x, "alpha", Curve(0f, 1f, 0.7f, 1f, 1f, 0f));
                Set(x, "timerMax", 1f);
                Set(x, "yMoveMultiplier", 1.5f);
                Set(x, "scaleMultiplier", 1f);
            });

            // The key particle prefab is a single sprite object.
            keyParticlesPrefab = Prefab("KeyParticles", g => Add<SpriteRenderer>(g).sprite = Sprite("fx_daub_sparkle"));
        }

        // Curve through (time, value) pairs.
        static AnimationCurve Curve(params float[] tv)
        {
            // Integer division drops an unpaired last value: six numbers give three keys, and
            // seven still give three.
            var keys = new Keyframe[tv.Length / 2];
            for (int i = 0; i < keys.Length; i++)
            {
                // Pair i is time tv[2i] and value tv[2i+1]: Curve(0, 0, 0.3, 1, 1, 0) gives keys
                // (0, 0), (0.3, 1) and (1, 0).
                keys[i] = new Keyframe(tv[2 * i], tv[2 * i + 1]);
            }
            return new AnimationCurve(keys);
        }

        // An Animation holding one clip: the popup scales in and holds until `length`.
        static Animation Anim(GameObject go, string clipName, float length)
        {
            var anim = Add<Animation>(go);
            var clip = new AnimationClip();
            clip.name = clipName;
            // At run time SetCurve works on legacy clips, which are the kind the Animation
            // component plays.
            clip.legacy = true;
            var scale = Curve(0f, 0f, 0.3f, 1.2f, 0.5f, 1f, length, 1f);
            // x and y scale share one curve, and z is left unanimated.
            clip.SetCurve("", typeof(Transform), "localScale.x", scale);
            clip.SetCurve("", typeof(Transform), "localScale.y", scale);
            anim.AddClip(clip, clipName);
            // Setting the clip as the default lets the Animation play it without naming it.
            anim.clip = clip;
            return anim;
        }
    }
}
