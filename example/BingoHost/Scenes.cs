using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static BingoHost.SceneKit;

namespace BingoHost
{
    // Registers every scene the game loads and makes the objects that live across scenes.
    public static class Scenes
    {
        static GameObject persistentRoot;
        static Pop_HelpOverlay helpPrefab;

        public static void RegisterAll()
        {
            MenuScenes.Register();
            LevelSelectScene.Register();
            LevelOverScene.Register();
            ExtraScenes.Register();
            RoundScene.Register();
            SceneManager.LoadScene("UI_LandSelection");
            EngineHost.Frame();
        }

        // The game's singletons (found by Inst() or FindObjectOfType), made once and kept across loads.
        public static void EnsurePersistent()
        {
            if (persistentRoot != null)
            {
                return;
            }
            persistentRoot = Obj("GlobalUIController");
            var ui = Add<GlobalUIController>(persistentRoot);
            var transition = Img("Transition", ui.transform, "transition").gameObject;
            Set(ui, "transitionGO", transition);
            transition.SetActive(false);
            var game = Add<GameControllerScript>("GameController", null);
            Add<Localization_SceneAutoReplacer>(game.gameObject);
            var paused = Label("Paused", game.transform, "loctxt_paused").gameObject;
            Set(game, "pausedGO", paused);
            paused.SetActive(false);
            Keep(game);
            Keep(Add<AppsFlyerController>("AppsFlyerController", null));
            Keep(Add<ImageLoader>("ImageLoader", null));
            Keep(persistentRoot);
        }

        static void Keep(Component c) => Keep(c.gameObject);

        static void Keep(GameObject go) => UnityEngine.Object.DontDestroyOnLoad(go);

        // A scene root: the screen object, with the text translator of its scene.
        public static GameObject Root(string name)
        {
            EnsurePersistent();
            var root = Obj(name);
            Add<Localization_SceneAutoReplacer>(root);
            return root;
        }

        public static void Reg(string scene, Action build) => EngineHost.RegisterScene(scene, build);

        // An AudioPlayerGroup with one AudioPlayer child per key, each holding a clip named after it.
        public static AudioPlayerGroup AudioGroup(Transform parent, string name, params string[] keys)
        {
            var group = Add<AudioPlayerGroup>(name, parent);
            foreach (var key in keys)
            {
                AudioPlayerOn(Obj(key, group.transform), key);
            }
            return group;
        }

        public static AudioPlayer AudioPlayerOn(GameObject go, string clip)
        {
            Add<AudioSource>(go);
            var p = Add<AudioPlayer>(go);
            p.AddAudioClip(Clip(clip));
            return p;
        }

        // A label whose text is a localisation key, translated by the scene's replacer.
        public static TMPro.TextMeshProUGUI Label(string name, Transform parent, string key) => Ugui(name, parent, key);

        // Help button for one screen; a press puts the shared overlay prefab under the button's parent.
        public static void HelpButton(Transform parent, HelpScreen screen)
        {
            if (helpPrefab == null)
            {
                helpPrefab = Prefab<Pop_HelpOverlay>("HelpOverlay", o =>
                {
                    var pages = new Pop_HelpOverlayPage[Enum.GetValues(typeof(HelpScreen)).Length];
                    foreach (HelpScreen s in Enum.GetValues(typeof(HelpScreen)))
                    {
                        var page = Add<Pop_HelpOverlayPage>("Page_" + s, o.transform);
                        page.screenID = s;
                        Label("Text", page.transform, "loctxt_help");
                        pages[(int)s] = page;
                    }
                    Set(o, "closeButton", Btn("Close", o.transform));
                    Set(o, "pages", pages);
                });
            }
            var help = Add<Pop_Scene_HelpButton>("HelpButton", parent);
            Set(help, "helpScreen", screen);
            Set(help, "button", Add<Button>(help.gameObject));
            Add<Image>(help.gameObject).sprite = Sprite("button_help");
            Add<ButtonAnimator>(help.gameObject);
            Set(help, "overlayPrefab", helpPrefab);
        }
    }
}
