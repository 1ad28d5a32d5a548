/*
 * Drives the level-selection flow end to end through the test Host. WinLevel plays a level in
 * Game_Play to its win and returns to the menu, which raises the saved LevelOpen count. The first
 * test then checks which level buttons can be clicked and follows level 2 through its mission
 * intro into play. The second turns the character and jet carousels with the arrow buttons and
 * starts free mode.
 */
using GameStart;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelSelectionTests
{
    // Plays level n in the Game_Play scene to its win, then takes the win panel's Main Menu.
    static void WinLevel(int level)
    {
        // The level to play is passed through LevelNo, so it is saved before the scene opens.
        PlayerPrefs.SetInt("LevelNo", level);
        Host.Open("Game_Play");
        Host.Step();
        GamePlayController.instance.Win();
        Assert.True(Host.Click(GameObject.Find("Canvas/allPanels/Win/MainMenu")));
        Host.Step();
    }

    /// <summary>
    /// GameObject converts to bool, false when Find returns null, so this tells whether an active
    /// object exists at the path.
    /// </summary>
    static bool Shown(string path) { return GameObject.Find(path); }

    [Fact]
    public void TwoWinsOpenLevelsOneToThreeThenLevelTwoIntroTypesItsMissionAndOkLoadsPlay()
    {
        Scenes.Start();
        Host.Open("levelSelection");
        Host.Step();
        WinLevel(1);
        WinLevel(2);
        WinLevel(1);
        // Wins of 1, 2 and then 1 again leave LevelOpen at 3: winning level 2 opens level 3, and
        // replaying level 1 does not lower it.
        Assert.Equal(3, PlayerPrefs.GetInt("LevelOpen"));

        Assert.True(Host.Click(GameObject.Find("Canvas/Play")));
        Host.Step();
        Assert.True(Host.Click(GameObject.Find("Canvas/LevelSelection")));
        Host.Step();
        Assert.Equal("levelSelection", SceneManager.GetActiveScene().name);
        Assert.False(Shown("Canvas/LevelPanel"));
        Assert.True(Host.Click(GameObject.Find("Canvas/ModePanel/Campaign")));
        Assert.False(Shown("Canvas/ModePanel"));
        Host.Step();
        for (int level = 1; level <= 10; level++)
        {
            Assert.Equal(level <= 3, GameObject.Find("Canvas/LevelPanel/Level" + level).GetComponent<Button>().interactable);
        }
        // A click on a button that is not interactable reports false and changes nothing.
        Assert.False(Host.Click(GameObject.Find("Canvas/LevelPanel/Level4")));
        Assert.True(Host.Click(GameObject.Find("Canvas/LevelPanel/Level2")));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelNo"));
        Assert.True(Shown("Canvas/Loading"));
        Host.Run(0.9f);
        Assert.Equal("levelSelection", SceneManager.GetActiveScene().name);
        Host.Run(0.2f);
        Assert.Equal("Objective_Scene", SceneManager.GetActiveScene().name);

        string mission = "Level 2\r\nDefeat all the rivals to win the level!";
        // The mission is 48 characters, so this waits 1.1 + 4.8 = 5.9 s, allowing 1.1 s plus 0.1 s
        // for each character typed.
        Host.Run(1.1f + 0.1f * mission.Length);
        Assert.Equal(mission, GameObject.Find("Canvas/MissionPanel/MissionText").GetComponent<Text>().text);
        Assert.True(Host.Click(GameObject.Find("Canvas/MissionPanel/OK")));
        Host.Run(0.5f);
        Assert.InRange(GameObject.Find("Canvas/FadePanel").GetComponent<Image>().color.a, 1f, 1.075f);
        Assert.True(Shown("Canvas/LoadingPanel"));
        Host.Run(0.5f);
        Assert.Equal("Game_Play", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ArrowsTurnTheCarouselA120DegreesOverRotTimeAndFreeModeLoadsTheNextScene()
    {
        Scenes.Start();
        Host.Open("levelSelection");
        Host.Step();
        int character = LevelSelection.CHARACTER, jet = LevelSelection.JET;
        Transform characters = GameObject.Find("Characters").transform, jets = GameObject.Find("Jets").transform;
        // Left and Right are clicked back to back, and the checks below expect a single 120° turn
        // that raises CHARACTER by one.
        Host.Click(GameObject.Find("Canvas/Left"));
        Host.Click(GameObject.Find("Canvas/Right"));
        Host.Run(0.5f);
        Assert.InRange(characters.localEulerAngles.y, 59f, 61f);
        Host.Run(0.55f);
        Assert.InRange(characters.localEulerAngles.y, 119.9f, 120.1f);
        Assert.Equal(character + 1, LevelSelection.CHARACTER);

        // With STATE_UNI at 2 the arrow acts on the jets; setting it back to 1 before the turn
        // runs shows that the turn already started stays on the jets.
        LevelSelection.STATE_UNI = 2;
        Host.Click(GameObject.Find("Canvas/Right"));
        LevelSelection.STATE_UNI = 1;
        Host.Run(1.05f);
        Assert.InRange(jets.localEulerAngles.y, 239.9f, 240.1f);
        Assert.Equal(jet - 1, LevelSelection.JET);
        Assert.Equal(character + 1, LevelSelection.CHARACTER);

        Assert.True(Host.Click(GameObject.Find("Canvas/ModePanel/Free")));
        Assert.True(LevelSelection.freeMode);
        Assert.True(Shown("Canvas/Loading"));
        Host.Step();
        Assert.Equal("Game_Play", SceneManager.GetActiveScene().name);
        Host.Step();
        Assert.Empty(Host.Errors);
    }
}
