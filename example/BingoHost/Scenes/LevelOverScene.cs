/*
 * Builds the level-over screen and wires each part into the screen's private fields by name. A
 * UI_LevelOver component sits on the scene root with its audio, one result row per stat, and
 * treasure chests from the level-select builder. It also gets a picture-reveal board, two hidden
 * unlock banners, a continue button, a hidden remove-ads popup and a help button. The jigsaw piece
 * prefab is built on first use and reused by later builds.
 */
using UnityEngine;
using UnityEngine.UI;
using static BingoHost.SceneKit;
using static BingoHost.Scenes;

namespace BingoHost
{
    // "UI_LevelOver": the round's results, chests, picture reveal, unlock banners, remove-ads offer.
    public static class LevelOverScene
    {
        /// <summary>
        /// Created on the first build and kept in a static, so reloading the scene reuses one
        /// prefab.
        /// </summary>
        static UI_PicReveal_JigsawPiece piecePrefab;

        public static void Register() => Reg("UI_LevelOver", Build);

        static void Build()
        {
            var root = Root("LevelOver");
            var screen = Add<UI_LevelOver>(root);
            screen.audioGroup = AudioGroup(root.transform, "Audio", "RemovePiece", "RevealPicture");
            var results = Obj("Results", root.transform);
            foreach (var stat in new[] { "bingos", "cash", "keys", "pieces", "tokens" })
            {
                // Each row is named after its stat with the first letter capitalized, so bingos
                // gives Bingos.
                var row = Obj(char.ToUpperInvariant(stat[0]) + stat.Substring(1), results.transform);
                // The cash row uses the coins localisation key, and every other row uses its own
                // stat name.
                Label("Label", row.transform, "loctxt_" + (stat == "cash" ? "coins" : stat));
                // Field names come from the stat, such as cashText, so each stat needs a matching
                // field on UI_LevelOver or Set throws.
                Set(screen, stat + "Text", Ugui("Amount", row.transform));
            }
            Set(screen, "treasuresOverlay", LevelSelectScene.Treasures(root.transform));
            Set(screen, "picReveal", PicReveal(root.transform));
            Set(screen, "newLevelBanner", Banner<UI_NewLevelUnlockedOverlay>(root.transform, "NewLevelUnlocked", "loctxt_new_level_unlocked"));
            Set(screen, "newLandBanner", Banner<UI_NewLandUnlockedOverlay>(root.transform, "NewLandUnlocked", "loctxt_new_land_unlocked"));
            var cont = MenuScenes.MenuButton("ButtonContinue", root.transform, "loctxt_continue", ButtonAnimator.HighlightMode.WiggleFast);
            Set(screen, "continueButton", cont);
            var ads = Add<UI_RemoveAdsPopup>("RemoveAds", root.transform);
            Set(ads, "backgroundGO", Img("Background", ads.transform, "popup_background").gameObject);
            var inner = Obj("Inner", ads.transform);
            Label("Text", inner.transform, "loctxt_remove_ads");
            Set(ads, "innerGO", inner);
            Set(ads, "buttonYes", MenuScenes.MenuButton("ButtonYes", inner.transform, "loctxt_yes"));
            Set(ads, "buttonNo", MenuScenes.MenuButton("ButtonNo", inner.transform, "loctxt_no"));
            // The popup is wired while active and then switched off, so it starts hidden.
            ads.gameObject.SetActive(false);
            Set(screen, "removeAdsPopup", ads);
            HelpButton(root.transform, HelpScreen.LevelOver);
        }

        // Unlock banner parked off screen, with its sequencer and unlock sound.
        static T Banner<T>(Transform parent, string name, string key) where T : MonoBehaviour
        {
            var b = Add<T>(name, parent);
            // An x of -1000 places the banner to the left of the screen, and it starts inactive.
            b.transform.localPosition = new Vector3(-1000, 0, 0);
            var text = Label("Text", b.transform, key);
            Set(b, "sequencer", LevelSelectScene.Sequencer(b.gameObject, text.gameObject, "SEQ_PlaySound1"));
            Set(b, "unlockedSound", AudioPlayerOn(Obj("UnlockedSound", b.transform), "Unlocked"));
            b.gameObject.SetActive(false);
            return b;
        }

        static UI_PicReveal PicReveal(Transform parent)
        {
            var p = Add<UI_PicReveal>("PicReveal", parent);
            Set(p, "imagePanel", Add<RawImage>("Picture", p.transform));
            var grid = Add<GridLayoutGroup>("Grid", p.transform);
            // A 900 by 900 board with 300 by 300 cells makes a 3 by 3 grid, matching the nine
            // piece sprites below.
            Add<RectTransform>(grid.gameObject).sizeDelta = new Vector2(900, 900);
            Add<UI_Animator>(grid.gameObject);
            Set(p, "grid", grid);
            Set(p, "boardWidth", 900);
            Set(p, "boardHeight", 900);
            Set(p, "gridCellSize", new Vector2(300, 300));
            Set(p, "picksLeftText", Ugui("PicksLeft", p.transform));
            Set(p, "pictureRevealedGO", Label("PictureRevealed", p.transform, "loctxt_picture_revealed").gameObject);
            Set(p, "closeButton", MenuScenes.MenuButton("ButtonClose", p.transform, "loctxt_close"));
            Set(p, "applyAllButton", MenuScenes.MenuButton("ButtonApplyAll", p.transform, "loctxt_apply_all"));
            if (piecePrefab == null)
            {
                piecePrefab = Prefab<UI_PicReveal_JigsawPiece>("Piece", piece =>
                {
                    Set(piece, "pieceImage", Add<Image>(piece.gameObject));
                    // Nine sprites, jigsaw_piece_0 to jigsaw_piece_8, one per grid cell.
                    var sprites = new Sprite[9];
                    for (int i = 0; i < 9; i++)
                    {
                        sprites[i] = Sprite("jigsaw_piece_" + i);
                    }
                    Set(piece, "pieceSprites", sprites);
                    piece.canvasGroup = Add<CanvasGroup>(piece.gameObject);
                    var inner = Img("Inner", piece.transform, "jigsaw_cover");
                    piece.innerGO = inner.gameObject;
                    piece.innerScript = Add<UI_PicReveal_JigsawPieceInner>(inner.gameObject);
                    piece.innerScript.button = Add<Button>(inner.gameObject);
                    // The inner script's parentGO is set to the piece component.
                    piece.innerScript.parentGO = piece;
                });
            }
            Set(p, "piecePrefab", piecePrefab);
            return p;
        }
    }
}
