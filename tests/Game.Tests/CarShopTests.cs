/*
 * Walks one path through the menus: main menu, car shop, level selection, objective screen and
 * Game_Play, then back through the shop to the garage. Click and Button look objects up by path,
 * and Button throws when nothing is there. Scene takes two steps before it reads the active
 * scene's name. HeroSets builds the player-selection objects that Game_Play uses. The test then
 * checks which set statics_.protaganistTarget points at. The statics purchase_m.index and cash are
 * set at the start, and statics_.LEVELS_MODE is put back at the end.
 */
using GameStart;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CarShopTests
{
    static bool Click(string path) { return Host.Click(GameObject.Find(path)); }

    static Button Button(string path) { return GameObject.Find(path).GetComponent<Button>(); }

    // The scene that a click loads, once its scripts have started.
    static string Scene()
    {
        Host.Step();
        Host.Step();
        return SceneManager.GetActiveScene().name;
    }

    // A level's hero sets as the level scene holds them (car, transformation, robot), with the
    // cameras, the minimap and each mode's start spots.
    static GameObject[] HeroSets(int count)
    {
        // The array is filled inside the Build callback and returned after Build has run it.
        GameObject[] sets = new GameObject[count];
        Scenes.Build(() =>
        {
            GameObject player = Scenes.Root("PlayerSelection");
            var sel = player.AddComponent<pro_gameplay_selection>();
            sel.MCC = Scenes.Root("MiniMap").AddComponent<MapCanvasController>();
            (sel.cameraG_car = Scenes.Child("CarCamera", player)).AddComponent<RCC_Camera>();
            (sel.cameraG_anim = Scenes.Child("AnimCamera", player, false)).AddComponent<VehicleCamera>();
            (sel.cameraG_robot = Scenes.Child("RobotCamera", player, false)).AddComponent<ThirdPersonOrbitCamBasic>();
            sel.POSITIONS_ = Scenes.Child("Positions", player).transform;
            // Each mode from 1 to 3 gets a Level1 spot under Positions/Mode1..Mode3.
            for (int mode = 1; mode <= 3; mode++) Scenes.Child("Level1", Scenes.Child("Mode" + mode, sel.POSITIONS_.gameObject));
            for (int i = 0; i < count; i++)
            {
                sets[i] = Scenes.Child("Set" + i, player);
                GameObject car = Scenes.Child("Car", sets[i]);
                car.AddComponent<RCC_CarControllerV3>();
                car.AddComponent<Rigidbody>();
                Scenes.Child("Model", Scenes.Child("TransformAnim", sets[i])).AddComponent<Animator>();
                // Each robot starts inactive with a T_TRIG child. Mode 2 later activates only the
                // selected set's robot.
                Scenes.Child("T_TRIG", Scenes.Child("Robot", sets[i], false));
            }
            sel.sets = sets;
        });
        return sets;
    }

    [Fact]
    public void PlayOpensTheShopWhereCoinsBuyACarAndTheSelectedCarPlaysInMode2()
    {
        Scenes.Start();
        // The shop index starts at the first car, where Left cannot be clicked.
        purchase_m.index = 0;
        // 1200 is enough for Car2. The 200 left afterwards shows it cost 1000.
        playerPrefz.setCash(1200);
        Host.Open("mainmenu");
        Host.Step();
        Assert.True(Click("Canvas/Play"));
        Assert.Equal("carShop", Scene());
        Assert.Equal("1200", GameObject.Find("Canvas/Cash").GetComponent<Text>().text);
        Assert.True(GameObject.Find("Canvas/Select"));
        Assert.False(Click("Canvas/Left"));

        // Two Rights reach Car2. It is not owned yet, so Select is hidden and only Purchase is
        // offered.
        Assert.True(Click("Canvas/Right"));
        Assert.True(Click("Canvas/Right"));
        Assert.True(GameObject.Find("Canvas/Car2"));
        Assert.False(GameObject.Find("Canvas/Car1"));
        Assert.False(GameObject.Find("Canvas/Select"));
        Assert.True(Click("Canvas/Purchase"));
        Assert.True(Click("Canvas/PurchasePanel/Yes"));
        Assert.Equal(200, playerPrefz.getCash());
        Assert.Equal("200", GameObject.Find("Canvas/Cash").GetComponent<Text>().text);
        Assert.False(GameObject.Find("Canvas/PurchasePanel"));
        Assert.False(GameObject.Find("Canvas/Purchase"));

        Assert.True(Click("Canvas/Right"));
        // With 200 left the next car cannot be bought. Right then fails at index 3, the last car.
        Assert.False(Button("Canvas/Purchase").interactable);
        Assert.False(Click("Canvas/Purchase"));
        Assert.False(Click("Canvas/Right"));
        Assert.Equal(3, purchase_m.index);

        Assert.True(Click("Canvas/Left"));
        Assert.True(Click("Canvas/Select"));
        // Selecting Car2 stores 2 as the current car and opens level selection.
        Assert.Equal(2, statics_.CURRENT_ROBOT_CAR);
        Assert.Equal("levelSelection", Scene());
        Assert.True(Click("Canvas/Back"));
        Assert.Equal("carShop", Scene());

        // Car2 is now owned, so Select shows on return to the shop.
        Assert.True(GameObject.Find("Canvas/Select"));
        // Campaign hides the shop canvas and shows the mode menu, whose Back hides the mode canvas
        // again.
        Assert.True(Click("Canvas/Campaign"));
        Assert.False(GameObject.Find("Canvas"));
        Assert.True(Click("ModeMenu/ModeCanvas/Back"));
        Assert.False(GameObject.Find("ModeMenu/ModeCanvas"));
        Assert.True(Click("Canvas/Campaign"));
        Assert.True(Click("ModeMenu/ModeCanvas/Mode2"));
        Assert.Equal(2, statics_.LEVELS_MODE);
        Assert.Equal("levelSelection", Scene());
        Assert.True(Click("Canvas/ModePanel/Campaign"));
        Assert.True(Click("Canvas/LevelPanel/Level1"));
        Host.Run(1.1f);
        Assert.Equal("Objective_Scene", SceneManager.GetActiveScene().name);
        string mission = "Level 1\r\nRescue man !";
        // The wait gives 1.1 s plus 0.1 s for each of the mission's 21 characters (7, then \r\n,
        // then 12), 3.2 s in all, before the full text is checked.
        Host.Run(1.1f + 0.1f * mission.Length);
        Assert.Equal(mission, GameObject.Find("Canvas/MissionPanel/MissionText").GetComponent<Text>().text);
        Assert.True(Click("Canvas/MissionPanel/OK"));
        Host.Run(1f);
        Assert.Equal("Game_Play", SceneManager.GetActiveScene().name);

        // The selected car's set is the one in play; mode 2 turns it into the robot.
        GameObject[] sets = HeroSets(3);
        // Set 2 matches the stored car index 2. Its Car is the target at first, and after 2.1 s in
        // mode 2 the target is that set's Robot/T_TRIG.
        Assert.Same(sets[2].transform.Find("Car"), statics_.protaganistTarget);
        Host.Run(2.1f);
        Assert.Same(sets[2].transform.Find("Robot/T_TRIG"), statics_.protaganistTarget);
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(sets, set => set.transform.Find("Robot").gameObject.activeSelf));

        Host.Open("carShop");
        Host.Step();
        Assert.True(Click("Canvas/Garage"));
        Assert.Equal("garage", Scene());
        // Mode2 set this static to 2, and it is put back to 1 here.
        statics_.LEVELS_MODE = 1;
        Assert.Empty(Host.Errors);
    }
}
