// The host's part of the game's scenes, as Unity's player would do it: the build order, and the
// layout of each scene's objects when it loads (each root built inactive, its fields set, then
// activated, so Awake sees them set).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GameStart
{
    public static partial class Scenes
    {
        public static readonly string[] BuildOrder =
        {
            "splash", "carShop", "garage", "levelSelection", "Game_Play", "mainmenu", "Objective_Scene"
        };

        static readonly List<GameObject> roots = new List<GameObject>();

        // Resets the engine and lays out each scene as it loads.
        public static void Start()
        {
            Host.Reset(BuildOrder);
            SceneManager.sceneLoaded += (scene, mode) => Layout(scene.name);
        }

        // Builds what layout makes with each root inactive, then activates the roots, as a scene loads.
        public static void Build(Action layout)
        {
            roots.Clear();
            layout();
            foreach (GameObject root in roots) root.SetActive(true);
        }

        static void Layout(string scene)
        {
            var layouts = new Dictionary<string, Action>
            {
                ["splash"] = Splash,
                ["mainmenu"] = MainMenu,
                ["levelSelection"] = () => LevelSelectionScene(),
                ["garage"] = () => GarageScene(),
                ["carShop"] = () => CarShopScene(),
                ["Objective_Scene"] = () => ObjectiveScene(),
                ["Game_Play"] = () => GamePlayScene(),
            };
            Build(layouts[scene]);
        }

        // Each laid out in its own file.
        static partial void LevelSelectionScene();
        static partial void GarageScene();
        static partial void CarShopScene();
        static partial void ObjectiveScene();
        static partial void GamePlayScene();

        public static GameObject Root(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            roots.Add(go);
            return go;
        }

        public static GameObject Child(string name, GameObject parent, bool active = true)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.SetActive(active);
            return go;
        }

        public static Button Button(string name, GameObject parent, UnityEngine.Events.UnityAction onClick)
        {
            var button = Child(name, parent).AddComponent<Button>();
            button.onClick.AddListener(onClick);
            return button;
        }

        // The camera that Camera.main finds.
        public static Camera MainCamera()
        {
            GameObject camera = Root("Main Camera");
            camera.tag = "MainCamera";
            return camera.AddComponent<Camera>();
        }

        static void Splash()
        {
            GameObject canvas = Root("Canvas");
            canvas.AddComponent<Canvas>();
            Image bar = Child("LoadingBar", canvas).AddComponent<Image>();
            bar.fillAmount = 0;
            Root("loadFirstScene").AddComponent<loadFirstScene>().loadingBar = bar;
        }

        static void MainMenu()
        {
            Ads();
            GameObject canvas = Root("Canvas");
            canvas.AddComponent<Canvas>();
            var menu = canvas.AddComponent<mainmenu>();
            canvas.AddComponent<AudioSource>();
            menu.btnPressed = Host.Asset<AudioClip>("button");
            menu.coinText = Child("CoinText", canvas).AddComponent<Text>();
            menu.loadingP = Child("LoadingPanel", canvas);
            Button("Play", canvas, menu.OnBtnPlay);
            Button("MoreApps", canvas, menu.OnBtnMoreApps);
            Button("FeedBack", canvas, menu.OnBtnFeedBack);
            Button("RateUs", canvas, menu.OnBtnRateUs);
            Button("Exit", canvas, menu.OnBtnExitApp);
            menu.exitPanel = Child("ExitPanel", canvas, false);
            Button("Yes", menu.exitPanel, menu.OnBtnYes);
            Button("No", menu.exitPanel, menu.OnBtnNo);
        }

        // The ad objects that the menus rely on; adsController keeps itself across scenes.
        public static void Ads()
        {
            if (adsController.instance) return;
            var ads = Root("adsController").AddComponent<adsController>();
            ads.OurInterstitialAd = Child("OurInterstitialAd", ads.gameObject);
            Root("customAds").AddComponent<customAds>();
        }
    }
}
