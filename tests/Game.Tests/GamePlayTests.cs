/*
 * Opens the Game_Play scene through Host and drives a level by kills, timers and direct calls,
 * then checks panels, Time.timeScale and saved PlayerPrefs values. Extra objects are added with
 * Scenes.Build after the scene is open, so they find its controllers and UI already in place. Win,
 * fail and lose panels appear after a delay, so the checks come in pairs around it: absent just
 * before, present just after.
 */
using System.Collections.Generic;
using GameStart;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The Game_Play scene's flow (GamePlayController, the control sets, inGameUiManager's HUD)
// and the score kit that levels hold (gameManager, modActivator, TimeController).
public class GamePlayTests
{
    static GameObject Find(string path) { return GameObject.Find(path); }

    /// <summary>
    /// Holds P for one step and then releases it for one, so the pause toggle sees a single press
    /// and the next call starts from a released key.
    /// </summary>
    static void PressP()
    {
        Host.SetKey(KeyCode.P, true);
        Host.Step();
        Host.SetKey(KeyCode.P, false);
        Host.Step();
    }

    // gameManager and modActivator as a level holds them: one mode of two levels, the first with
    // its enemies waiting inactive (their count is the win score).
    static gameManager ScoreKit(int enemies)
    {
        gameManager score = null;
        Scenes.Build(() =>
        {
            GameObject kit = Scenes.Root("ScoreKit");
            score = kit.AddComponent<gameManager>();
            score.playerprefsString = "Level A";
            score.nextPrefsString = "Level B";
            Text Label(string name) { return Scenes.Child(name, kit).AddComponent<Text>(); }
            score.scoreText = Label("Score");
            score.numberOfKills = Label("Kills");
            score.cashEarned = Label("CashEarned");
            score.totalCash = Label("TotalCash");
            score.HoverCashText = Label("HoverCash");
            var mods = kit.AddComponent<modActivator>();
            mods.scoresManager = kit.AddComponent<scoresManager>();
            mods.gameManager = score;
            // inGameUiManager.instance is read when the kit is built, so Game_Play must already be
            // open; both callers open it first.
            mods.uiManager = inGameUiManager.instance;
            GameObject levels = Scenes.Child("Levels", kit, false);
            var a = new modActivator.mod.level { levelName = "Level A", levelObject = Scenes.Child("LevelA", levels, false) };
            var b = new modActivator.mod.level { levelName = "Level B", levelObject = Scenes.Child("LevelB", levels, false) };
            GameObject group = Scenes.Child("Enemies", a.levelObject, false);
            for (int i = 0; i < enemies; i++) Scenes.Child("Enemy", group).AddComponent<enemyAI>();
            // The two levels' names match playerprefsString and nextPrefsString above, which is
            // what lets a win mark Level A finished and Level B unlocked.
            mods.mods = new List<modActivator.mod> { new modActivator.mod { modLevelsObject = levels, levels = new List<modActivator.mod.level> { a, b } } };
        });
        return score;
    }

    [Fact]
    public void LevelStartsKillGoalWinsFiveSecondsLaterPaysAndUnlocksOnlyFromTheHighestOpen()
    {
        Scenes.Start();
        playerPrefz.setCash(100);
        // Setting both values to 2 makes level 2 the one played and also the highest open level,
        // the case where a win unlocks the next one.
        PlayerPrefs.SetInt("LevelNo", 2);
        PlayerPrefs.SetInt("LevelOpen", 2);
        Host.Open("Game_Play");
        Host.Step();
        for (int i = 1; i <= 10; i++) Assert.Equal(i == 2, Find("GameController/levelObjects/level" + i) != null);
        Assert.NotNull(Find("GameController/Enemies2"));
        Assert.NotNull(Find("GamePlayUIController/RobotControls"));
        Assert.True(GamePlayUIController.isStart);

        Host.Run(2.5f);
        // Level 2's three enemies, killed as health_script kills a stick man.
        var enemies = new health_script[3];
        Scenes.Build(() =>
        {
            for (int i = 0; i < 3; i++)
            {
                GameObject e = Scenes.Child("StickMan", Find("GameController/Enemies2"));
                e.AddComponent<BoxCollider>();
                e.AddComponent<Rigidbody>();
                enemies[i] = e.AddComponent<health_script>();
                enemies[i]._type = health_script.types.stickMan;
            }
        });
        Host.Step();
        enemies[0].DECREASE_PROCEDURE(1000);
        enemies[1].DECREASE_PROCEDURE(1000);
        Host.Run(2f);
        Assert.Null(Find("Canvas/allPanels/Win"));
        enemies[2].DECREASE_PROCEDURE(1000);
        float lastKill = Time.time;
        while (!Find("Canvas/allPanels/Win") && Time.time < lastKill + 10) Host.Step();
        Assert.InRange(Time.time - lastKill, 5f, 5.02f);
        // Cash goes from 100 to 300, the 200 points shown, and LevelOpen goes from 2 to 3 because
        // level 2 was the highest open.
        Assert.Equal(300, playerPrefz.getCash());
        Assert.Equal(3, PlayerPrefs.GetInt("LevelOpen"));
        Assert.Equal("Points Earned: 200", Find("Canvas/allPanels/Win/PointsText").GetComponent<Text>().text);
        Assert.Equal("Time Elapsed: 8 sec", Find("Canvas/allPanels/Win/TimeText").GetComponent<Text>().text);
        Assert.Null(Find("GamePlayUIController/RobotControls"));

        // Replayed, level 2 is no longer the highest open: a win (here checkKilledEnemies' goal of
        // its two robots, reported 3 s after) pays again but unlocks nothing.
        Assert.True(Host.Click(Find("Canvas/allPanels/Win/Restart")));
        Host.Step();
        Assert.Equal(1f, Time.timeScale);
        checkKilledEnemies robots = null;
        Scenes.Build(() =>
        {
            robots = Scenes.Child("Robots", Find("GameController/levelObjects/level2")).AddComponent<checkKilledEnemies>();
            Scenes.Child("Robot", robots.gameObject);
            Scenes.Child("Robot", robots.gameObject);
        });
        // One check call per Robot child meets the goal. The panel is still absent at 2.9 s and
        // present at 3.1 s, and cash goes from 300 to 500.
        robots.check();
        robots.check();
        Host.Run(2.9f);
        Assert.Null(Find("Canvas/allPanels/Win"));
        Host.Run(0.2f);
        Assert.NotNull(Find("Canvas/allPanels/Win"));
        Assert.Equal(500, playerPrefz.getCash());
        Assert.Equal(3, PlayerPrefs.GetInt("LevelOpen"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PauseOnPFailShowsItsMessageOnceRestartReloadsAndMainMenuLoadsMainmenu()
    {
        Scenes.Start();
        Host.Open("Game_Play");
        Host.Step();
        PressP();
        Assert.NotNull(Find("Canvas/PausePanel"));
        // Pause slows time to 0.001 rather than stopping it, and the second press restores 1.
        Assert.Equal(0.001f, Time.timeScale);
        PressP();
        Assert.Null(Find("Canvas/PausePanel"));
        Assert.Equal(1f, Time.timeScale);

        var game = Find("GameController").GetComponent<GamePlayController>();
        game.CallFail();
        // The Fail panel is not up 0.9 s after CallFail, and Failed is called at about 1.1 s.
        Host.Run(0.9f);
        Assert.Null(Find("Canvas/allPanels/Fail"));
        Host.Run(0.2f);
        game.Failed("Crashed again");
        Assert.NotNull(Find("Canvas/allPanels/Fail"));
        // The label reads Mission Failed, not the text passed to Failed, so the later fail call
        // does not replace the message already shown.
        Assert.Equal("Mission Failed", Find("Canvas/allPanels/Fail/FailText").GetComponent<Text>().text);
        Assert.Equal(0f, Time.timeScale);

        Assert.True(Host.Click(Find("Canvas/allPanels/Fail/Restart")));
        Host.Run(0.1f);
        Assert.Null(Find("Canvas/allPanels/Fail"));
        Assert.NotNull(Find("GameController/levelObjects/level1"));
        Assert.Null(Find("GameController/levelObjects/level2"));
        Assert.Equal(1f, Time.timeScale);

        Assert.True(Host.Click(Find("Canvas/CFPanel/Pause")));
        Assert.True(Host.Click(Find("Canvas/PausePanel/MainMenu")));
        Host.Step();
        Assert.Equal("mainmenu", SceneManager.GetActiveScene().name);
        Host.Run(1.1f);
        Assert.Null(Find("Canvas/LoadingPanel"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TimerCountsDownRunsItsActionsAtZeroThenLosesAndResetRestoresIt()
    {
        Scenes.Start();
        Host.Open("Game_Play");
        TimeController clock = null;
        GameObject door = null;
        Scenes.Build(() =>
        {
            clock = Scenes.Root("Timer").AddComponent<TimeController>();
            // With maxTime and remainingTime both 3, the label reads 2 / 3 at about 1 s and 0 / 3
            // at 3 s. At that point the activate action turns on the inactive Door.
            clock.maxTime = clock.remainingTime = 3;
            clock.timeText = Scenes.Child("TimeText", clock.gameObject).AddComponent<Text>();
            door = Scenes.Child("Door", clock.gameObject, false);
            clock.actions = new List<TimeController.action> { new TimeController.action {
                triggerType = TimeController.action.type.activate,
                activateDeactivateClass = new TimeController.action.activateDeactivate { gameobjects = new List<GameObject> { door } } } };
        });
        Host.Run(1.05f);
        Assert.Equal("2 / 3", clock.timeText.text);
        Host.Run(2f);
        Assert.Equal("0 / 3", clock.timeText.text);
        Assert.True(door.activeSelf);
        // The Lose panel follows about a second after zero: it is absent at 3.05 s and present at
        // 4.05 s, with time stopped.
        Assert.Null(Find("Canvas/LosePanel"));
        Host.Run(1f);
        Assert.NotNull(Find("Canvas/LosePanel"));
        Assert.Equal(0f, Time.timeScale);

        // reset also refills remainingTime, since one second later the label again reads 2 / 3.
        clock.reset();
        Assert.Null(Find("Canvas/LosePanel"));
        Assert.Equal(1f, Time.timeScale);
        Host.Run(1f);
        Assert.Equal("2 / 3", clock.timeText.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ATimerWithoutALabelStillLosesTheLevelWhenItRunsOut()
    {
        Scenes.Start();
        Host.Open("Game_Play");
        // Only maxTime is set, with no timeText, no actions and no remainingTime. The 2.1 s run
        // shows that an unset label neither stops the loss nor logs an error.
        Scenes.Build(() => Scenes.Root("Timer").AddComponent<TimeController>().maxTime = 1);
        Host.Run(2.1f);
        Assert.NotNull(Find("Canvas/LosePanel"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ScoreGoalShowsTheWinPanelPaysAndSavesProgressThroughModActivator()
    {
        Scenes.Start();
        playerPrefz.setCash(1000);
        Host.Open("Game_Play");
        gameManager score = ScoreKit(2);
        Host.Step();
        // Two enemies make the goal 2, so the first kill reads 1 / 2 with one kill counted.
        score.increaseScore();
        Assert.Equal("1 / 2", score.scoreText.text);
        Assert.Equal("1", score.numberOfKills.text);
        score.increaseScore();
        score.increaseScore(); // a kill after the goal pays no more
        // Across the three calls, cash rises by 1000 in all.
        Assert.Equal(2000, playerPrefz.getCash());
        Assert.Equal("finished", PlayerPrefs.GetString("Level A"));
        Assert.Equal("unlocked", PlayerPrefs.GetString("Level B"));
        // 1 is Level B's position in the mod's level list.
        Assert.Equal(1, PlayerPrefs.GetInt("Current Level"));
        // The WinPanel comes 5 s after the goal: absent at 4.9 s, present at 5.1 s.
        Host.Run(4.9f);
        Assert.Null(Find("Canvas/WinPanel"));
        Host.Run(0.2f);
        Assert.NotNull(Find("Canvas/WinPanel"));
        Assert.Equal("Mission Accomplished!", Find("Canvas/WinPanel/WinText").GetComponent<Text>().text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void HostageRunDownShowsTheGameOverPanelAndTheScoreGoalThenWinsNothing()
    {
        Scenes.Start();
        playerPrefz.setCash(1000);
        Host.Open("Game_Play");
        gameManager score = ScoreKit(1);
        Rigidbody car = null;
        Scenes.Build(() =>
        {
            GameObject hostage = Scenes.Root("Hostage");
            hostage.AddComponent<CapsuleCollider>();
            hostage.AddComponent<Rigidbody>().isKinematic = true;
            hostage.AddComponent<Animator>();
            var health = hostage.AddComponent<CharHealth>();
            health.charType = CharHealth.type.Pedestrian;
            health.tags = new List<string> { "Car" };
            GameObject c = Scenes.Root("Car");
            c.tag = "Car";
            // The car starts 3 units from the hostage at the origin. At 20 units a second it
            // reaches the hostage in about 0.15 s, within the first 0.2 s run.
            c.transform.position = new Vector3(0, 0, 3);
            c.AddComponent<BoxCollider>();
            car = c.AddComponent<Rigidbody>();
        });
        Host.Step();
        car.velocity = new Vector3(0, 0, -20);
        Host.Run(0.2f);
        // The GameOver panel shows about 3 s after the hit: absent at 2.9 s, present at 3.3 s.
        Host.Run(2.7f);
        Assert.Null(Find("Canvas/GameOverPanel"));
        Host.Run(0.4f);
        Assert.NotNull(Find("Canvas/GameOverPanel"));
        Assert.Equal("Hostage Is Killed.", Find("Canvas/GameOverPanel/GameOverText").GetComponent<Text>().text);

        // Once the hostage is dead, meeting the one-enemy goal brings no WinPanel within 5.5 s and
        // leaves cash at 1000.
        score.increaseScore();
        Host.Run(5.5f);
        Assert.Null(Find("Canvas/WinPanel"));
        Assert.Equal(1000, playerPrefz.getCash());
        Assert.Empty(Host.Errors);
    }
}
