/*
 * Sets up Game_Play swimming races and checks the diver's speed and steering, the ring course, the
 * finish ranking and reward, the AI swimmer's tint and path, the fish school and the breath meter.
 * GameController wires a GamePlayController by hand with the UI, panels and texts that level
 * scripts report to. Race opens Game_Play for a level and builds a course of nine points with one
 * moving ring, a final ring, the diver and an AI swimmer. It reads GamePlayController.instance
 * right after opening the scene, so each race is built around that scene's controller.
 */
using GameStart;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SwimTests
{
    // The Game_Play objects that level scripts report to, as the scene holds them (level 1 shown).
    internal static GamePlayController GameController()
    {
        GameObject ui = Scenes.Root("GamePlayUIController");
        var controls = ui.AddComponent<GamePlayUIController>();
        // Children made with false start inactive; the tests expect the panels and the Next button
        // hidden until a result shows them.
        controls.fadeImage = Scenes.Child("Fade", ui, false).AddComponent<Image>();
        GameObject root = Scenes.Root("GameController");
        var game = root.AddComponent<GamePlayController>();
        game.gpuiScript = controls;
        game.mainCamAudio = root.AddComponent<AudioSource>();
        game.winSound = Host.Asset<AudioClip>("win");
        game.failSound = Host.Asset<AudioClip>("fail");
        game.levelObjects = Scenes.Child("Levels", root);
        Scenes.Child("Level1", game.levelObjects);
        // Four LEVELS_Z and six panels; the tests read panel 1 as the fail panel and panel 4 as
        // the end panel.
        game.LEVELS_Z = new[] { Scenes.Child("Z1", root, false), Scenes.Child("Z2", root, false), Scenes.Child("Z3", root, false), Scenes.Child("Z4", root, false) };
        game.Extra_V = Scenes.Child("ExtraV", root, false);
        game.allPanels = Scenes.Child("Panels", root);
        for (int i = 0; i < 6; i++) Scenes.Child("Panel" + i, game.allPanels, false);
        game.pointsText = Scenes.Child("Points", root).AddComponent<Text>();
        game.timeText = Scenes.Child("Time", root).AddComponent<Text>();
        game.failText = Scenes.Child("FailText", root).AddComponent<Text>();
        game.E_nextButton = Scenes.Child("Next", root, false);
        game.E_textPoints = Scenes.Child("EPoints", root).AddComponent<Text>();
        game.E_textEnd = Scenes.Child("EEnd", root).AddComponent<Text>();
        return game;
    }

    // Game_Play as laid out for the level, with nine rings' points 20 apart along z (level 1 counts
    // 8), a diver and an AI swimmer behind them.
    static void Race(int level, out swim_controller diver, out swim_controller_AI ai, out GameObject ring, out GamePlayController game)
    {
        // Saved before the scene opens, so Game_Play starts on this level.
        playerPrefz.setCurrentLevel(level);
        Host.Open("Game_Play");
        swim_controller d = null;
        swim_controller_AI a = null;
        GameObject r = null;
        GamePlayController g = GamePlayController.instance;
        Scenes.Build(() =>
        {
            GameObject course = Scenes.Root("Course");
            var points = new Transform[9];
            for (int i = 0; i < 9; i++)
            {
                points[i] = Scenes.Child("point", Scenes.Child("ring" + i, course)).transform;
                // Point i sits at z = 20·i, from 0 up to 160.
                points[i].position = new Vector3(0, 0, 20 * i);
            }
            Scenes.Root("AIPoints").AddComponent<AI_POINTS>().present_level = course;

            GameObject finalRing = Scenes.Root("FinalRing");
            // The final ring starts at point 7 (z 140) as a hidden trigger.
            finalRing.transform.position = points[7].position;
            finalRing.AddComponent<BoxCollider>().isTrigger = true;
            finalRing.AddComponent<MeshRenderer>().enabled = false;
            finalRing.AddComponent<checkPoint>().FINAL_RING = true;
            r = Scenes.Root("Ring");
            r.AddComponent<BoxCollider>().isTrigger = true;
            r.AddComponent<MeshRenderer>().material = new Material(Shader.Find("ring"));
            // The ring is the one moving checkpoint: each pass sends it on to the next point, and
            // FINAL_RING_GO names the final ring that appears once the rings are done.
            r.AddComponent<checkPoint>().FINAL_RING_GO = finalRing;

            GameObject player = Scenes.Root("Diver");
            player.tag = "Player";
            // The diver starts 20 to the side of the course; the tests move it onto each ring by
            // hand.
            player.transform.position = new Vector3(20, 0, -10);
            player.AddComponent<BoxCollider>();
            player.AddComponent<Rigidbody>().isKinematic = true;
            Scenes.Child("model", player).AddComponent<Animator>();
            d = player.AddComponent<swim_controller>();
            d.BREATH_BAR = Scenes.Child("Breath", g.gameObject).AddComponent<Image>();
            d.BREATH_BAR.fillAmount = 1;
            d.run_speed = 0.2f;
            d.sprint_speed = 0.3f;
            d.Horizontal_speed = 1;
            d.Vertical_speed = 1;

            GameObject swimmer = Scenes.Root("Swimmer");
            swimmer.tag = "VIL";
            swimmer.transform.position = new Vector3(0, 0, -10);
            swimmer.AddComponent<BoxCollider>();
            swimmer.AddComponent<Rigidbody>().isKinematic = true;
            Scenes.Child("head", swimmer);
            GameObject suit = Scenes.Child("suit", swimmer);
            suit.AddComponent<MeshRenderer>().material = new Material(Shader.Find("suit"));
            Scenes.Child("jet", suit).AddComponent<MeshRenderer>().material = new Material(Shader.Find("jet"));
            a = swimmer.AddComponent<swim_controller_AI>();
            a.points_list = points;
            a.BREATH_BAR = 1;
            // Named so the material on the AI's suit can be recognised later.
            a.clr.basic = new Material(Shader.Find("swimmer")) { name = "swimmerBasic" };
            a.clr.jet = new Material(Shader.Find("swimmer")) { name = "swimmerJet" };

            GameObject fish = Scenes.Root("Fish");
            fish.transform.position = new Vector3(-30, 0, 0);
            var school = fish.AddComponent<fishesRandom>();
            school.models = new[] { Host.Prefab("fish") };
            school.fishes = new GameObject[3];
        });
        diver = d;
        ai = a;
        ring = r;
        game = g;
    }

    [Fact]
    public void DiverSwimsAndSteersPassesEachRingAndFinishesFirstAheadOfTheTintedAISwimmer()
    {
        Scenes.Start();
        LevelSelection.JET = 1;
        Race(1, out swim_controller diver, out swim_controller_AI ai, out GameObject ring, out GamePlayController game);

        // 0.1 a step at 50 steps a second, 0.3 with boost.
        Host.Run(0.5f);
        float z = diver.transform.position.z;
        Host.Run(0.5f);
        // 25 steps at 0.1 give 2.5 along z; with boost, 25 steps at 0.3 give 7.5.
        Assert.InRange(diver.transform.position.z - z, 2.3f, 2.7f);
        Host.SetButton("boast", true);
        z = diver.transform.position.z;
        Host.Run(0.5f);
        Assert.InRange(diver.transform.position.z - z, 7.1f, 7.9f);
        Host.SetButton("boast", false);
        Host.SetAxis("Horizontal", 1);
        Host.SetAxis("Vertical", -1);
        Host.Run(0.2f);
        // Ten steps at 1° with Horizontal_speed 1 give 10° of yaw, and Vertical −1 pitches to
        // −10°, read as 350°.
        Assert.InRange(diver.transform.eulerAngles.y, 9.5f, 10.5f);
        Assert.InRange(diver.transform.eulerAngles.x, 349.5f, 350.5f);
        Host.SetAxis("Horizontal", 0);
        Host.SetAxis("Vertical", 0);

        // The AI swimmer wears its own tinted copy of its suit, and is on its way along the points.
        Material suit = ai.transform.GetChild(1).GetComponent<MeshRenderer>().sharedMaterials[0];
        Assert.StartsWith("swimmerBasic", suit.name);
        Assert.NotEqual(Color.white, suit.color);
        // By about 1.7 s the swimmer has come from z −10 to between 8 and 15, still near x 0 where
        // the points lie.
        Assert.InRange(ai.transform.position.z, 8f, 15f);
        Assert.InRange(ai.transform.position.x, -0.5f, 0.5f);

        for (int i = 0; i < 7; i++)
        {
            Assert.Equal(new Vector3(0, 0, 20 * i), ring.transform.position);
            diver.transform.position = ring.transform.position;
            Host.Run(0.1f);
            // Each pass counts one ring and moves the ring on to z = 20·(i + 1).
            Assert.Equal(i + 1, GamePlayController.RINGS_COLLECTED);
        }
        Assert.False(ring.activeSelf);
        GameObject finalRing = GameObject.Find("FinalRing");
        Assert.True(finalRing.GetComponent<MeshRenderer>().enabled);
        diver.transform.position = finalRing.transform.position;
        Host.Run(0.1f);
        // Panel 4 is the end panel; first through the final ring is rank 1, with Next shown and
        // cash of 200 expected.
        Assert.True(game.allPanels.transform.GetChild(4).gameObject.activeSelf);
        Assert.True(game.E_nextButton.activeSelf);
        Assert.Equal("Your rank is : 1\n\n Level PASSED !", game.E_textEnd.text);
        Assert.Equal(200, playerPrefz.getCash());

        // Fish come at 6 s and swim slowly on.
        Assert.Null(GameObject.Find("fish(Clone)"));
        // The race is at about 2.5 s here, so 4 s more passes the 6 s mark.
        Host.Run(4f);
        GameObject fish = GameObject.Find("fish(Clone)");
        Vector3 at = fish.transform.position;
        Host.Run(1f);
        Assert.InRange(Vector3.Distance(fish.transform.position, at), 0.01f, 0.1f);

        // Level 2 counts 9 rings, whatever level 1 left: its final ring is at point 9.
        Race(2, out diver, out ai, out ring, out game);
        Host.Run(1.5f);
        for (int i = 0; i < 8; i++)
        {
            diver.transform.position = ring.transform.position;
            Host.Run(0.1f);
        }
        diver.transform.position = GameObject.Find("FinalRing").transform.position;
        // 160 is 20 × 8, the last point, so level 2 moved the final ring from point 7, where Race
        // placed it.
        Assert.Equal(new Vector3(0, 0, 160), diver.transform.position);
        Host.Run(0.1f);
        Assert.Equal("Your rank is : 1\n\n Level PASSED !", game.E_textEnd.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnAISwimmerFirstAtTheFinalRingLosesTheRaceForTheDiver()
    {
        Scenes.Start();
        Race(1, out swim_controller diver, out swim_controller_AI ai, out GameObject ring, out GamePlayController game);
        Host.Run(1.5f);
        for (int i = 0; i < 7; i++)
        {
            diver.transform.position = ring.transform.position;
            Host.Run(0.1f);
        }
        // Moved 20 to the side and off the final ring at z 140 while the swimmer catches up.
        diver.transform.position = new Vector3(20, 0, 0);

        // The swimmer goes through the final ring before the diver does.
        Host.Run(11.5f);
        diver.transform.position = GameObject.Find("FinalRing").transform.position;
        Host.Run(0.1f);
        // Second place leaves Next hidden, reports rank 2 and pays nothing, so cash stays 0.
        Assert.False(game.E_nextButton.activeSelf);
        Assert.Equal("Your rank is : 2\n\n You Lose !", game.E_textEnd.text);
        Assert.Equal(0, playerPrefz.getCash());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BreathDrainsUnderWaterRefillsAtTheSurfaceAndRunningOutDrowns()
    {
        Scenes.Start();
        playerPrefz.setCurrentLevel(1);
        swim_controller diver = null;
        GamePlayController game = null;
        Scenes.Build(() =>
        {
            game = GameController();
            GameObject surface = Scenes.Root("Surface");
            surface.transform.position = new Vector3(0, 50, 0);
            surface.transform.localScale = new Vector3(100, 10, 100);
            surface.AddComponent<BoxCollider>().isTrigger = true;
            surface.AddComponent<above_surface>();
            GameObject player = Scenes.Root("Diver");
            player.tag = "Player";
            player.AddComponent<BoxCollider>();
            player.AddComponent<Rigidbody>().isKinematic = true;
            Scenes.Child("model", player).AddComponent<Animator>();
            diver = player.AddComponent<swim_controller>();
            diver.BREATH_BAR = Scenes.Child("Breath", game.gameObject).AddComponent<Image>();
            diver.BREATH_BAR.fillAmount = 1;
            // normal_speed 0 keeps the diver in place, so only its breath changes.
            diver.normal_speed = 0;
        });

        Host.Run(2f);
        // Two seconds under water drain about 0.1, that is 0.05 a second, so a full bar lasts
        // about 20 s.
        Assert.InRange(diver.BREATH_BAR.fillAmount, 0.88f, 0.92f);
        // Inside the surface trigger, centred at y 50 and 10 tall, the bar refills to full within
        // 2 s.
        diver.transform.position = new Vector3(0, 50, 0);
        Host.Run(2f);
        Assert.True(diver.BREATH_BAR.fillAmount >= 0.99f);
        diver.transform.position = Vector3.zero;
        Host.Run(2f);
        Assert.InRange(diver.BREATH_BAR.fillAmount, 0.88f, 0.92f);
        Assert.False(game.allPanels.transform.GetChild(1).gameObject.activeSelf);

        // From about 0.9 at 0.05 a second the bar empties in about 18 s; 21 s goes past that, and
        // drowning opens fail panel 1.
        Host.Run(21f);
        Assert.True(game.allPanels.transform.GetChild(1).gameObject.activeSelf);
        Assert.StartsWith("Player is drowned", game.failText.text);
        Assert.Empty(Host.Errors);
    }
}
