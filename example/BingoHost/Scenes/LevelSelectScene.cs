/*
 * Builds the level-select screen in code. Register passes the scene name and Build to Reg. Build
 * creates a root, then a scrolling strip of Maps maps with LevelsPerMap buttons each, and hands
 * the parts to the UI_LevelSelect component through Set, by field name. Each helper builds one
 * area under the root and either wires it or returns it. Sequencer and Treasures are public and
 * need only a target or a parent, so other scene builders can call them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static BingoHost.SceneKit;
using static BingoHost.Scenes;

namespace BingoHost
{
    // "UI_BingoGameLevelSelect": two maps of level buttons, path switch, flags, purchases, banners.
    public static class LevelSelectScene
    {
        /// <summary>
        /// Maps also sizes the scroll content and orders the maps vertically in Build, so changing
        /// it moves every map; LevelsPerMap sets how many buttons each map's selection group
        /// receives.
        /// </summary>
        public const int Maps = 2, LevelsPerMap = 10;

        public static void Register() => Reg("UI_BingoGameLevelSelect", Build);

        /// <summary>
        /// Everything hangs under one root, and the screen's fields are set only after the maps
        /// list is complete; Decorations comes last and receives the scroll content made here for
        /// its parallax link.
        /// </summary>
        static void Build()
        {
            var root = Root("LevelSelect");
            var screen = Add<UI_LevelSelect>(root);
            var scroll = Add<ScrollRect>("Scroll", root.transform);
            // The scroll view covers 1080 x 1920, while its content is taller, which is what
            // leaves room to scroll.
            Add<RectTransform>(scroll.gameObject).sizeDelta = new Vector2(1080, 1920);
            var content = Obj("Content", scroll.transform);
            scroll.content = Add<RectTransform>(content);
            // Each map takes a band 1100 units high, so with Maps = 2 the content is 2200 tall.
            scroll.content.sizeDelta = new Vector2(1080, Maps * 1100);
            var maps = new List<LevelSelectSingleMap>();
            // One material is created per build and assigned to every map background, so a change
            // to its properties shows on all maps at once.
            var mapMaterial = new Material(Shader.Find("UI/LevelMap")) { name = "LevelMapMaterial" };
            for (int m = 0; m < Maps; m++)
            {
                var map = Add<LevelSelectSingleMap>("Map", content.transform);
                // Maps stack downward by index: with Maps = 2, map 0 sits at y 1100 and map 1 at y
                // 0, so the first map is the upper one.
                map.transform.localPosition = new Vector3(0, (Maps - 1 - m) * 1100, 0);
                map.backgroundRawImage = Add<RawImage>("Background", map.transform);
                map.backgroundRawImage.material = mapMaterial;
                // Each map gets its own selection group, filled in button order, so item k of the
                // group is the k-th button on that map.
                map.levelGroup = new UI_SelectionGroup();
                for (int i = 0; i < LevelsPerMap; i++)
                {
                    // Buttons climb the map 100 units apart: i = 0 sits at y 100 and i = 9 at y
                    // 1000, inside the map's 1100-unit band.
                    map.levelGroup.AddItem(LevelButton(map.transform, 100 + 100 * i));
                }
                maps.Add(map);
            }
            Set(screen, "scrollRect", scroll);
            // The list keeps creation order, so index 0 is the top map.
            Set(screen, "allMaps", maps);
            Set(screen, "buttonGallery", MenuScenes.MenuButton("ButtonGallery", root.transform, "loctxt_gallery"));
            Set(screen, "buttonDaubers", MenuScenes.MenuButton("ButtonDaubers", root.transform, "loctxt_daubers"));
            Set(screen, "button2CardQuest", MenuScenes.MenuButton("Button2Cards", root.transform, "loctxt_2_cards"));
            Set(screen, "button4CardQuest", MenuScenes.MenuButton("Button4Cards", root.transform, "loctxt_4_cards"));
            Set(screen, "buttonLandSelection", MenuScenes.MenuButton("ButtonLands", root.transform, "loctxt_lands"));
            // The two titles reuse the text keys of the 2-card and 4-card buttons.
            Set(screen, "title2GO", Label("Title2Cards", root.transform, "loctxt_2_cards").gameObject);
            Set(screen, "title4GO", Label("Title4Cards", root.transform, "loctxt_4_cards").gameObject);

            var popup = Add<UI_QuestCompletePopup>("QuestComplete", root.transform);
            // Inner is both the popup's innerGO and the sequencer's animated object, so the part
            // the screen toggles and the part the sequencer animates are the same object.
            var inner = Obj("Inner", popup.transform);
            Label("Text", inner.transform, "loctxt_quest_complete");
            Set(popup, "innerGO", inner);
            Set(popup, "sequencer", Sequencer(popup.gameObject, inner));
            // The popup waits 1 s before it appears and stays up for 3 s.
            Set(popup, "timeToWaitBeforePopup", 1f);
            Set(popup, "timeToWaitWhenPoppedUp", 3f);
            Set(screen, "questCompletePopup", popup);
            Set(screen, "treasuresOverlay", Treasures(root.transform));

            Flags(root.transform);
            Purchases(root.transform);
            Banners(root.transform);
            HelpButton(root.transform, HelpScreen.LevelSelect);
            // The zone base name comes from ExtraScenes.ZoneBase rather than a literal, so every
            // place that uses that constant gets the same name.
            Set(Add<Pop_ZoneBackgroundLoader>("ZoneLoader", root.transform), "zoneBaseName", ExtraScenes.ZoneBase);
            Decorations(root.transform, content);
        }

        /// <summary>
        /// UI_LevelSelectButton lives on the same object as the Btn at height y and references that
        /// Button plus the visuals built under its Inner child.
        /// </summary>
        static UI_LevelSelectButton LevelButton(Transform map, float y)
        {
            var b = Btn("Level", map);
            b.transform.localPosition = new Vector3(0, y, 0);
            var l = Add<UI_LevelSelectButton>(b.gameObject);
            l.button = b;
            l.innerGO = Obj("Inner", b.transform);
            // The press dips the inner part; the button keeps its place on the map.
            Set(Add<ButtonAnimatorGame>(b.gameObject), "optionalLinkedTransform", l.innerGO.transform);
            // Glow, number, dauber icon, prize chest, lock and unlock count are each their own
            // child object under Inner.
            l.glowGO = Img("Glow", l.innerGO.transform, "level_glow").gameObject;
            l.topPartGO = Obj("Top", l.innerGO.transform);
            // The number text sits under Top rather than directly under Inner.
            l.numberText = Ugui("Number", l.topPartGO.transform);
            l.dauberGO = Obj("Dauber", l.innerGO.transform);
            l.dauberImage = Img("Icon", l.dauberGO.transform, "blank");
            l.completedPrizeGO = Img("Prize", l.innerGO.transform, "level_prize_chest").gameObject;
            l.lockedGO = Img("Lock", l.innerGO.transform, "icon_lock").gameObject;
            l.numToUnlockGO = Obj("ToUnlock", l.innerGO.transform);
            l.unlockText = Ugui("Text", l.numToUnlockGO.transform);
            return l;
        }

        // A UI_Animator_Sequencer on go (its steps as the screens kit builds them).
        // A sequencer on go: at 0 s it scales in the animated child; message (if any) at 0.5 s.
        public static UI_Animator_Sequencer Sequencer(GameObject go, GameObject animated, string message = null)
        {
            // The first step always exists and fires at time 0 on a fresh UI_Animator added to
            // animated.
            var steps = new List<UI_Animator_Sequencer.Step> { new UI_Animator_Sequencer.Step { time = 0f, animator = Add<UI_Animator>(animated) } };
            // The test is for null only, so an empty message string still adds a second step.
            if (message != null)
            {
                steps.Add(new UI_Animator_Sequencer.Step { time = 0.5f, message = message });
            }
            // Set returns the component it writes to, which is why its result can be returned as
            // the sequencer.
            return Set(Add<UI_Animator_Sequencer>(go), "steps", steps);
        }

        // The treasure chests overlay: 6 chests, keys left, close.
        public static UI_TreasuresOverlay Treasures(Transform parent)
        {
            var t = Add<UI_TreasuresOverlay>("Treasures", parent);
            // Nine audio keys: six chest openings, then one each for coin, jigsaw and treasure
            // collection.
            t.audioGroup = AudioGroup(t.transform, "Audio", "OpenChest1", "OpenChest2", "OpenChest3", "OpenChest4", "OpenChest5", "OpenChest6", "CollectCoin", "CollectJigsaw", "CollectTreasure");
            var chests = new List<UI_Treasures_ChestItem>();
            var holder = Obj("Chests", t.transform);
            // Six chest buttons under one holder, each with its own UI_Animator, state images and
            // open animation.
            for (int i = 0; i < 6; i++)
            {
                var b = Btn("Chest", holder.transform);
                var c = Add<UI_Treasures_ChestItem>(b.gameObject);
                // The delay grows by 0.1 s per chest: chest 0 starts at 0 s and chest 5 at 0.5 s,
                // which staggers their entrance.
                Set(Add<UI_Animator>(b.gameObject), "delay", 0.1f * i);
                c.openButton = b;
                Set(c, "closedGO", Img("Closed", b.transform, "chest_closed").gameObject);
                Set(c, "openEmptyGO", Img("OpenEmpty", b.transform, "chest_open_empty").gameObject);
                // The icon and amount text are children of the open-with-treasure image, so they
                // are hidden whenever that image's object is inactive.
                var full = Img("OpenFull", b.transform, "chest_open");
                Set(c, "openHasTreasureGO", full.gameObject);
                Set(c, "treasureIconImage", Img("Icon", full.transform, "blank"));
                Set(c, "treasureAmountText", Ugui("Amount", full.transform));
                Set(c, "openAnim", Anim(b.gameObject, "chest_open", 0.5f));
                // Each chest gets a new list of the same four sprites, always in the order none,
                // treasure, coins, pieces.
                Set(c, "rewardSprites", new List<Sprite> { Sprite("reward_none"), Sprite("reward_treasure"), Sprite("reward_coins"), Sprite("reward_pieces") });
                chests.Add(c);
            }
            Set(t, "chestItems", chests);
            Set(t, "keysLeftText", Ugui("KeysLeft", t.transform));
            Set(t, "closeButton", MenuScenes.MenuButton("ButtonClose", t.transform, "loctxt_close"));
            return t;
        }

        static void Flags(Transform parent)
        {
            var flags = Obj("Flags", parent);
            // Builds one flag for each of three languages.
            foreach (var lang in new[] { Localization_Language.English, Localization_Language.French, Localization_Language.German })
            {
                // Object and sprite names come from the enum name: English gives the object
                // "FlagEnglish" and the sprite "flag_english".
                var go = Obj("Flag" + lang, flags.transform);
                var img = Add<FlagImage>(go);
                img.sprite = Sprite("flag_" + lang.ToString().ToLowerInvariant());
                var f = Add<ButtonFlag>(go);
                Set(f, "language", lang);
                Set(f, "button", Add<Button>(go));
                Set(f, "selectedImage", Img("Selected", go.transform, "flag_selected"));
            }
        }

        static void Purchases(Transform parent)
        {
            // Both purchase buttons follow one pattern: a component on its own object, a Button
            // added to that object, and a Text child for info.
            var coins = Add<ButtonBuyCoins>("ButtonBuyCoins", parent);
            Set(coins, "button", Add<Button>(coins.gameObject));
            Set(coins, "infoText", Ugui("Text", coins.transform));
            var levels = Add<ButtonBuyNewLevels>("ButtonBuyNewLevels", parent);
            Set(levels, "button", Add<Button>(levels.gameObject));
            Set(levels, "infoText", Ugui("Text", levels.transform));
            // The like component gets a single yes button carrying its own translated label.
            var fb = Add<FacebookLikeButton>("FacebookLike", parent);
            Set(fb, "buttonYes", MenuScenes.MenuButton("ButtonLike", fb.transform, "loctxt_like_us"));
        }

        // House ad banner (asset bundles, 3 s rotation) and the cross-promotion (two ads, 6 s rotation).
        static void Banners(Transform parent)
        {
            var banner = Add<BannerAdHolder>("BannerAd", parent);
            banner.button = Add<Button>(banner.gameObject);
            var promo = Add<BingoBlitzWorld>("CrossPromo", parent);
            promo.bingoBlitzButton = Add<Button>(promo.gameObject);
            promo.toRotate = Img("Rays", promo.transform, "promo_rays");
            // Both ad objects are named "PromoAd", so only their order in the array tells them
            // apart.
            promo.adsGOs = new[] { Img("PromoAd", promo.transform, "promo_app_one").gameObject, Img("PromoAd", promo.transform, "promo_app_two").gameObject };
        }

        static void Decorations(Transform parent, GameObject content)
        {
            // The shared menu decorations are built first, and the map-specific pieces go under
            // the same object.
            var deco = MenuScenes.Decorations(parent);
            var panel = Obj("MapPanel", deco.transform);
            var scroller = Add<MapScroller>(Img("MapClouds", panel.transform, "map_clouds").gameObject);
            Set(scroller, "scrollSpeed", 60f);
            scroller.panelRectTransform = Add<RectTransform>(panel);
            // The parallax layer is linked to content, the scroll content from Build, on the y
            // axis with scaler 0.5.
            var par = Add<UI_Parallaxer>(Img("Parallax", deco.transform, "map_parallax").gameObject);
            Set(par, "yAxis", true);
            Set(par, "scaler", 0.5f);
            Set(par, "otherObject", content);

            var lotto = Add<LottoCard>("LottoCard", deco.transform);
            var card = Spr("Card", lotto.transform, "lotto_card");
            // Five number texts on the lotto card, plus a separate text for the number of goes.
            var numbers = new TMPro.TextMeshPro[5];
            for (int i = 0; i < 5; i++)
            {
                numbers[i] = Tmp("Number", card.transform);
            }
            Set(lotto, "numberTexts", numbers);
            Set(lotto, "numGoesText", Tmp("Goes", card.transform));
            Set(lotto, "cardGO", card.gameObject);

            var gem = Add<Pop_BingoCardGem>("Gem", deco.transform);
            Spr("Sprite", gem.transform, "gem");
            // A straight-line curve from (0, 0) to (1, 1).
            Set(gem, "speedCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)));
            Set(gem, "moveOnTime", 0.5f);
            Set(gem, "anim", Anim(gem.gameObject, "gem_land", 0.3f));
            var score = Add<Pop_BingoCardGemScorePopup>("GemScore", deco.transform);
            Set(score, "amountText", Tmp("Amount", score.transform));

            Add<UnockEverything>(Obj("UnlockEverything", deco.transform));
            var pairs = Add<AssetBundle_NameValuePairs>("BundleNames", deco.transform);
            // Each pair maps a banner key to a lower-case bundle name.
            pairs.nameValuePairs = new List<AssetBundle_NameValuePair>
            {
                new AssetBundle_NameValuePair { name = "BannerAd1", value = "bannerad1" },
                new AssetBundle_NameValuePair { name = "BannerAd2", value = "bannerad2" },
            };
        }
    }
}
