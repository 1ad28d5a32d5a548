// The level scene: the HUD canvas (inGameUiManager with its touch-control, pause, lose, game over,
// rewarded video, win and objective panels, and GamePlayController's result panels), the
// GamePlayUIController with its control sets and fade, and the GameController (GamePlayController)
// with the level objects, the levels' enemy groups and its sounds, and the main camera that follows
// the player (VehicleCamera).
using UnityEngine;
using UnityEngine.UI;

namespace GameStart
{
    public static partial class Scenes
    {
        static partial void GamePlayScene()
        {
            Ads();
            GameObject canvas = Root("Canvas");
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<AudioSource>();
            var hud = canvas.AddComponent<inGameUiManager>();
            hud.cfPanel = Child("CFPanel", canvas);
            Button("Pause", hud.cfPanel, () => hud.showPausePanel(true));
            hud.pausePanel = GamePlayPanel("PausePanel", canvas, hud);
            Button("Resume", hud.pausePanel, () => hud.showPausePanel(false));
            hud.losePanel = GamePlayPanel("LosePanel", canvas, hud);
            hud.loseText = Child("LoseText", hud.losePanel).AddComponent<Text>();
            hud.gameOverPanel = GamePlayPanel("GameOverPanel", canvas, hud);
            hud.gameoverText = Child("GameOverText", hud.gameOverPanel).AddComponent<Text>();
            hud.gameOverPanelRewardedVideo = GamePlayPanel("GameOverVideoPanel", canvas, hud);
            hud.gameoverTextRewardVideo = Child("GameOverVideoText", hud.gameOverPanelRewardedVideo).AddComponent<Text>();
            Button("WatchVideo", hud.gameOverPanelRewardedVideo, hud.watchVideoButton);
            hud.winPanel = GamePlayPanel("WinPanel", canvas, hud);
            hud.winText = Child("WinText", hud.winPanel).AddComponent<Text>();
            hud.objectivePanel = Child("ObjectivePanel", canvas, false);
            hud.objectiveText = Child("ObjectiveText", hud.objectivePanel).AddComponent<Text>();
            Button("Play", hud.objectivePanel, () => hud.showObjectivePanel(false));

            GameObject ui = Root("GamePlayUIController");
            var controls = ui.AddComponent<GamePlayUIController>();
            controls.controls = new[] { Child("RobotControls", ui, false), Child("CarControls", ui, false), Child("ParachuteControls", ui, false) };
            controls.fadeImage = Child("Fade", ui, false).AddComponent<Image>();

            GameObject gc = Root("GameController");
            gc.tag = "GameController";
            var game = gc.AddComponent<GamePlayController>();
            game.gpuiScript = controls;
            game.mainCamAudio = gc.AddComponent<AudioSource>();
            game.winSound = Host.Asset<AudioClip>("win");
            game.failSound = Host.Asset<AudioClip>("fail");
            game.levelObjects = Child("levelObjects", gc);
            for (int i = 1; i <= 10; i++) Child("level" + i, game.levelObjects); // LevelSelection's TOTAL_LEVELS
            game.LEVELS_Z = new[] { Child("Enemies1", gc, false), Child("Enemies2", gc, false), Child("Enemies3", gc, false), Child("Enemies5", gc, false) };
            game.Extra_V = Child("Extra_V", gc, false);
            game.remainiingEnemies = Child("RemainingEnemies", canvas).AddComponent<Text>();

            // GamePlayController reads its panels by index (1 fail, 2 win, 4 checkpoints, 5 crash)
            // and the evade panel by name; 0 and 3 are not read.
            game.allPanels = Child("allPanels", canvas);
            Child("Panel0", game.allPanels, false);
            game.failText = Child("FailText", GamePlayPanel("Fail", game.allPanels, hud)).AddComponent<Text>();
            GameObject win = GamePlayPanel("Win", game.allPanels, hud);
            game.pointsText = Child("PointsText", win).AddComponent<Text>();
            game.timeText = Child("TimeText", win).AddComponent<Text>();
            Child("Panel3", game.allPanels, false);
            GameObject checkpoints = GamePlayPanel("Checkpoints", game.allPanels, hud);
            game.E_nextButton = Child("Next", checkpoints);
            game.E_textPoints = Child("PointsText", checkpoints).AddComponent<Text>();
            game.E_textEnd = Child("EndText", checkpoints).AddComponent<Text>();
            game.E_mainCamera = MainCamera().gameObject;
            game.E_mainCamera.AddComponent<VehicleCamera>();
            GamePlayPanel("Crash", game.allPanels, hud);
            GameObject evade = Child("Evade", game.allPanels);
            evade.transform.localScale = Vector3.zero;
            Child("EvadeText", evade).AddComponent<Text>();
        }

        // A hidden panel with the way out of the level: Restart and Main Menu.
        static GameObject GamePlayPanel(string name, GameObject parent, inGameUiManager hud)
        {
            GameObject panel = Child(name, parent, false);
            Button("Restart", panel, hud.restartButton);
            Button("MainMenu", panel, hud.mainmenuButton);
            return panel;
        }
    }
}
