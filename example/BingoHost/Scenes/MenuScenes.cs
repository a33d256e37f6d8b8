/*
 * Builds three scenes in code and provides two shared builders. Register passes each scene name
 * and its build method to Reg. Each build creates a root, adds the screen component and wires its
 * fields, mostly through Set by field name. Decorations and MenuButton are public and used by
 * other scene builders, while Slot and LuckyCharm build parts of the powerups screen. The wheel
 * build derives each segment's reward kind, amount and colour from its index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static BingoHost.SceneKit;
using static BingoHost.Scenes;

namespace BingoHost
{
    // Land selection, the daily wheel and powerup selection.
    public static class MenuScenes
    {
        /// <summary>
        /// Sets how many land buttons LandSelection makes, and so how many entries the screen's
        /// items list holds.
        /// </summary>
        public const int NumLands = 2;

        public static void Register()
        {
            Reg("UI_LandSelection", LandSelection);
            Reg("pop_scene_wheeloffortune", Wheel);
            Reg("UI_Powerups", Powerups);
        }

        static void LandSelection()
        {
            var root = Root("LandSelection");
            var screen = Add<UI_QuestSelection>(root);
            // Decorations are created under the root before the title and the land buttons.
            Decorations(root.transform);
            Label("Title", root.transform, "loctxt_select_land");
            var lands = Obj("Lands", root.transform);
            var items = new List<UI_QuestSelectionItem>();
            for (int i = 0; i < NumLands; i++)
            {
                var b = Btn("Land", lands.transform);
                // Only the first land button gets the slow scale highlight; every other one gets
                // none.
                Add<ButtonAnimator>(b.gameObject).highlightMode = i == 0 ? ButtonAnimator.HighlightMode.ScaleSlow : ButtonAnimator.HighlightMode.None;
                var item = Add<UI_QuestSelectionItem>(b.gameObject);
                item.button = b;
                item.selectionImage = Add<RawImage>("Picture", b.transform);
                item.titleText = Ugui("Title", b.transform);
                item.infoText = Ugui("Info", b.transform);
                item.lockGO = Img("Lock", b.transform, "icon_lock").gameObject;
                // The meter icon, fill and text all share the Meter parent that meterGO
                // references.
                item.meterGO = Obj("Meter", b.transform);
                item.meterIcon = Img("Icon", item.meterGO.transform, "icon_land_token");
                item.meterFillImage = Img("Fill", item.meterGO.transform, "meter_fill");
                item.meterText = Ugui("Text", item.meterGO.transform);
                items.Add(item);
            }
            Set(screen, "items", items);
            HelpButton(root.transform, HelpScreen.LandSelect);
        }

        // Clouds drifting up, rays turning behind the title, a pulsing title and a bouncing ball.
        public static GameObject Decorations(Transform parent)
        {
            var deco = Obj("Decorations", parent);
            // Two clouds: i = 0 sits at (-300, -400) and scrolls at 40, i = 1 sits at (300, 100)
            // and scrolls at 60.
            for (int i = 0; i < 2; i++)
            {
                var cloud = Img("Cloud", deco.transform, "cloud");
                cloud.transform.localPosition = new Vector3(-300 + 600 * i, -400 + 500 * i, 0);
                Set(Add<CloudScroller>(cloud.gameObject), "scrollSpeed", 40f + 20f * i);
            }
            Add<RayRotate>(Img("Rays", deco.transform, "rays").gameObject);
            var title = Img("Logo", deco.transform, "logo");
            // Set returns its target, so the two settings chain onto one ScaleAnimator: speed 2
            // and scaler 0.05.
            Set(Set(Add<ScaleAnimator>(title.gameObject), "speed", 2f), "scaler", 0.05f);
            Add<BallBouncer>(Img("BouncingBall", deco.transform, "ball_bounce").gameObject);
            return deco;
        }

        static void Wheel()
        {
            var root = Root("Wheel");
            var w = Add<UI_WheelOfFortune>(root);
            Set(w, "audioGroup", AudioGroup(root.transform, "Audio", "SpinStart", "SpinTick", "Win"));
            var wheel = Img("WheelSpinner", root.transform, "wheel");
            // Twelve segments; each array and list below gets one entry per segment, in segment
            // order.
            var texts = new TMPro.TextMeshProUGUI[12];
            var icons = new Image[12];
            var backs = new Image[12];
            var kinds = new List<int>();
            var amounts = new List<int>();
            var colors = new List<Color>();
            // Only segments i = 0, 3, 6 and 9 are cash, and i / 3 maps them to indexes 0 to 3 of
            // this array.
            int[] cash = { 100, 250, 500, 1000 };
            for (int i = 0; i < 12; i++)
            {
                var seg = Obj("Segment", wheel.transform);
                // Each segment is turned 30 degrees further clockwise than the last, so twelve
                // segments cover the full circle.
                seg.transform.localRotation = Quaternion.Euler(0, 0, -30 * i);
                backs[i] = Img("Back", seg.transform, "wheel_segment");
                icons[i] = Img("Icon", seg.transform, "blank");
                texts[i] = Ugui("Amount", seg.transform);
                // Cash, treasure, bingos in turn; cash grows around the wheel.
                kinds.Add(i % 3);
                // Worked values: i = 6 gives kind 0 and cash[2] = 500, i = 4 gives kind 1 with
                // amount 1, and i = 8 gives kind 2 with 1 + 8 / 3 = 3; i = 11 gives 4.
                amounts.Add(i % 3 == 0 ? cash[i / 3] : i % 3 == 1 ? 1 : 1 + i / 3);
                // Even segments are gold and odd ones blue, so neighbouring segments never share a
                // colour.
                colors.Add(i % 2 == 0 ? new Color(1f, 0.8f, 0.2f, 1f) : new Color(0.3f, 0.6f, 1f, 1f));
            }
            Set(w, "wheelGO", wheel.gameObject);
            Set(w, "segTexts", texts);
            Set(w, "segImages", icons);
            Set(w, "segBackImages", backs);
            Set(w, "segRewards", kinds);
            Set(w, "segRewardAmts", amounts);
            Set(w, "segColors", colors);
            // The sprite order matches the kind values from the loop: 0 is cash, 1 treasure, 2
            // bingo.
            Set(w, "typeSprites", new[] { Sprite("reward_cash"), Sprite("reward_treasure"), Sprite("reward_bingo") });
            Set(w, "preStartVel", 20f);
            Set(w, "startVel", 720f);
            Set(w, "spinTime", 2f);
            Set(w, "spinRandomTime", 1f);
            Set(w, "decel", 240f);
            Set(w, "minVel", 5f);
            // The result popup is a plain object holding a title, icon, amount and win burst, and
            // the wheel receives each part separately.
            var popup = Obj("Popup", root.transform);
            Set(w, "popupGO", popup);
            Set(w, "popupTitleText", Ugui("Title", popup.transform));
            Set(w, "popupImage", Img("Icon", popup.transform, "blank"));
            Set(w, "popupAmtText", Ugui("Amount", popup.transform));
            Set(w, "popupWinInfoGO", Img("WinInfo", popup.transform, "win_burst").gameObject);
            Set(w, "buttonSpin", MenuButton("ButtonSpin", root.transform, "loctxt_spin"));
            Set(w, "buttonVideo", MenuButton("ButtonVideo", root.transform, "loctxt_watch_video"));
            Set(w, "buttonQuit", MenuButton("ButtonQuit", root.transform, "loctxt_quit"));
            HelpButton(root.transform, HelpScreen.Spinner);
        }

        // A button with a translated label and the wiggle/press animator.
        public static Button MenuButton(string name, Transform parent, string key, ButtonAnimator.HighlightMode mode = ButtonAnimator.HighlightMode.None)
        {
            // The label is a child of the button, and the highlight mode defaults to None unless a
            // caller passes another, as the Play button does with WiggleSlow.
            var b = Btn(name, parent);
            Label("Text", b.transform, key);
            Add<ButtonAnimator>(b.gameObject).highlightMode = mode;
            return b;
        }

        static void Powerups()
        {
            var root = Root("Powerups");
            var screen = Add<UI_Powerups>(root);
            screen.audioGroup = AudioGroup(root.transform, "Audio", "Spin1", "Spin2", "Spin3");
            Set(screen, "buttonPlay", MenuButton("ButtonPlay", root.transform, "loctxt_play", ButtonAnimator.HighlightMode.WiggleSlow));
            var slots = new List<PowerupSelected>();
            var holder = Obj("Slots", root.transform);
            // Three slots, kept in creation order in powerupIcons.
            for (int i = 0; i < 3; i++)
            {
                slots.Add(Slot(holder.transform));
            }
            Set(screen, "powerupIcons", slots);
            LuckyCharm(root.transform);
            var help = Obj("PowerupHelp", root.transform);
            // One entry a powerup type: icon, translated name, how often the slot picks it.
            for (int i = 0; i < 6; i++)
            {
                // The loop expects powerup database entries at indexes 0 to 5, and casts the same
                // index to GameVars_Bingo.PowerupType to build the name key.
                var p = GlobalDatabase.GetAsset().powerupDatabase.GetItem(i);
                var item = Add<UI_Powerup_HelpBoxItem>("Item", help.transform);
                Set(item, "index", i);
                var icon = Add<Image>("Icon", item.transform);
                icon.sprite = p.GetUiLargeSprite();
                Set(item, "iconImage", icon);
                // The key is the enum name in lower case after "loctxt_powerup_": a type named X
                // would give "loctxt_powerup_x".
                Set(item, "nameText", Label("Name", item.transform, "loctxt_powerup_" + ((GameVars_Bingo.PowerupType)i).ToString().ToLowerInvariant()));
                // The frequency is shown with an x prefix: a frequency of 3 shows "x3".
                Set(item, "freqText", Ugui("Frequency", item.transform, "x" + p.frequency));
            }
            HelpButton(root.transform, HelpScreen.Powerups);
        }

        static PowerupSelected Slot(Transform parent)
        {
            // One button holds the blank look, the chosen powerup, a blur strip of images, the buy
            // panel and the swap dots.
            var select = Btn("Slot", parent);
            var p = Add<PowerupSelected>(select.gameObject);
            p.buttonSelect = select;
            p.blankGO = Img("Blank", select.transform, "powerup_blank").gameObject;
            p.powerupGO = Obj("Powerup", select.transform);
            p.iconImage = Img("Icon", p.powerupGO.transform, "blank");
            p.powerupName = Ugui("Name", p.powerupGO.transform);
            p.blurGO = Obj("Blur", select.transform);
            p.blurInnerGO = Obj("Inner", p.blurGO.transform);
            p.blurImages = new List<Image>();
            // The three blur images share one Inner parent, blurInnerGO.
            for (int i = 0; i < 3; i++)
            {
                p.blurImages.Add(Img("Image", p.blurInnerGO.transform, "blank"));
            }
            // One Button is both the slot's tap (buttonSelect) and the buy state (button).
            p.button = select;
            Add<ButtonAnimatorGame>(select.gameObject);
            p.buyGO = Obj("Buy", select.transform);
            // Beside the buy panel, so "No swaps remaining" shows once the panel is hidden.
            p.buyInfoText = Ugui("Info", select.transform);
            p.powerupPriceText = Ugui("Price", p.buyGO.transform);
            p.notEnoughCashGO = Label("NotEnoughCash", p.buyGO.transform, "loctxt_not_enough_cash").gameObject;
            var remaining = Obj("SwapsLeft", select.transform);
            p.remainingImages = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                // Three swap dots, one Image each, under SwapsLeft.
                p.remainingImages[i] = Img("Swap", remaining.transform, "swap_dot");
            }
            // The holder offset and the blur offset are equal and opposite, -40 and 40, with blur
            // alpha 0.4 and blur time 1.
            p.blurHolderOffset = -40f;
            p.blurOffset = 40f;
            p.blurAlpha = 0.4f;
            p.blurTime = 1f;
            return p;
        }

        static void LuckyCharm(Transform parent)
        {
            // The treasure image is a child of the use button, and the info and active texts are
            // separate objects under the charm.
            var charm = Add<UI_LuckyCharm>("LuckyCharm", parent);
            Set(charm, "watchVideoButton", MenuButton("ButtonWatchVideo", charm.transform, "loctxt_watch_video"));
            var use = MenuButton("ButtonUseTreasure", charm.transform, "loctxt_use_treasure");
            Set(charm, "useTreasureButton", use);
            Set(charm, "useTreasureImage", Img("Treasure", use.transform, "blank"));
            Set(charm, "charmActiveGO", Img("CharmActive", charm.transform, "lucky_charm").gameObject);
            Set(charm, "infoTextGO", Label("Info", charm.transform, "loctxt_lucky_charm").gameObject);
            Set(charm, "activeTextGO", Label("Active", charm.transform, "loctxt_lucky_charm_active").gameObject);
        }
    }
}
