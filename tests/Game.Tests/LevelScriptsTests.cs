using System.Collections.Generic;
using GameStart;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The level scripts in the Game_Play scene, each run from its trigger or caller.
public class LevelScriptsTests
{
    static GameObject At(string name = "prop", float x = 0, GameObject parent = null, bool active = true)
    {
        // A parent makes the object a child, created active or inactive. Without a parent it is a
        // root object.
        GameObject go = parent ? Scenes.Child(name, parent, active) : Scenes.Root(name);
        go.transform.position = new Vector3(x, 0, 0);
        return go;
    }

    static T Trigger<T>(string name, float x) where T : Component
    {
        GameObject go = At(name, x);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go.AddComponent<T>();
    }

    // A tagged, animated body that sets off triggers.
    static GameObject Body(string tag = "Untagged", float x = 0)
    {
        GameObject go = At(tag, x);
        (go.tag, go.AddComponent<Rigidbody>().isKinematic) = (tag, true);
        go.AddComponent<BoxCollider>();
        go.AddComponent<Animator>();
        return go;
    }

    static bool Playing(GameObject go, string state) { return go.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state); }

    [Fact]
    public void EachLevelScriptRunsFromItsTriggerOrCallerToItsResult()
    {
        Scenes.Start();
        // freeMode is turned off and level 1 is set before the scene opens, because the scripts
        // read these on start.
        LevelSelection.freeMode = false;
        PlayerPrefs.SetInt("LevelNo", 1);
        Host.Open("Game_Play");
        GamePlayController gc = GamePlayController.instance;
        GameObject player = null, police = null, hammer = null;
        level1_anim intro = null;
        level2 l2 = null;
        canvas_ ui = null;
        pkgCam3 pkg = null;
        proceed4 portal = null;
        finalRoom room = null;
        goToFlag flag = null;
        var boxes = new mapInBox[2];
        wall_manager wall = null;
        Scenes.Build(() =>
        {
            gc.PLAYER = player = Body("Player", -100);
            gc.LEVEL1_After = At("After", 0, player, false);
            intro = At().AddComponent<level1_anim>();
            (intro.CAM, intro.cPos1, intro.cPos2, intro.cPos3, intro.cPos4) = (At(), At().transform, At().transform, At().transform, At("Shot4", 9).transform);
            (intro.hero, intro.enemy, intro.heroRefp) = (Body(), Body(), At("HeroRef", 4).transform);
            (intro.table = At()).AddComponent<propHealth>().pref1 = Host.Prefab("BrokenTable");
            var vase = At("Vase", 1900).AddComponent<propHealth>();
            (vase.totalHealth, vase.ch1, vase.pref1) = (1, true, Host.Prefab("BrokenVase"));
            vase.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            // The "punch" body is parked at x −200 until Go moves it onto the vase.
            Body("punch", -200);
            foreach (GameObject prop in new[] { intro.table, vase.gameObject }) prop.AddComponent<AudioSource>().clip = Host.Asset<AudioClip>(prop.name);

            l2 = At("level2_script").AddComponent<level2>();
            (l2.img1, l2.img2, l2.Gate, l2.GateAngle) = (Host.Asset<Sprite>("blue"), Host.Asset<Sprite>("red"), At(), 90);
            (police = l2.policeMan = Body("guard", -100)).AddComponent<MapMarker>();
            police.AddComponent<hoMove>();
            // The route triggers at x 210 and 220 give routes 12 and 11. Moving the guard onto
            // each should change his marker sprite.
            Trigger<trigger1>("Route12", 210).route = 12;
            Trigger<trigger1>("Route11", 220).route = 11;
            (ui = At().AddComponent<canvas_>()).hero = player;
            l2.GateButton = Scenes.Button("gateButton", ui.gameObject, ui.gate).gameObject;
            (l2.BulletPrefab = Host.Prefab("Bullet")).AddComponent<Rigidbody>();
            (l2.BulletSpawnPoint, l2.target1) = (At().transform, At().transform);
            for (int i = 1; i <= 4; i++) At("plug" + i).AddComponent<states_plug>();

            var l5 = At().AddComponent<level5>();
            (l5.CameraPlugs, l5.CameraHero, l5.Parachute, l5.backParachute, l5.camRef2, l5.PLANE) = (At(), At(), At(), At(), At(), At());
            (l5.refP, l5.animHero, l5.MAINHERO) = (At("Door", 5).transform, Body(), Body());
            At("Pos55", 350);

            pkg = At("CMPKG3").AddComponent<pkgCam3>();
            (pkg.CAM, pkg.hero2, pkg.player3, pkg.Gate, pkg.camRef3, pkg.door3) = (At(), At(), At(), At(), At().transform, At("Door3", 1));

            portal = Trigger<proceed4>("PORTAL", 500);
            portal.gameObject.AddComponent<MeshRenderer>();
            (portal.grad = At()).AddComponent<Image>();
            (portal.pos, portal.camerap, portal.grabANIM, portal.heroAnim, portal.pilot) = (At("Pos4", 550).transform, At(), At(), At(), Body());
            At("hero");

            room = At("final_room_1").AddComponent<finalRoom>();
            (room.F_ARROW, room.F_TRIG, room.FLAME) = (At(), At(), At());
            // The sea at x 700 and the land at x 800 are tagged "zWater" and "zTerrain". Each gets
            // a ray1 placed one unit above it.
            At("Sea", 700).AddComponent<BoxCollider>().gameObject.tag = "zWater";
            At("Land", 800).AddComponent<BoxCollider>().gameObject.tag = "zTerrain";
            foreach (float x in new[] { 700f, 800f }) At("Diver", x).AddComponent<ray1>().transform.position += Vector3.up;

            Trigger<robbery_l1>("Robbery", 900);
            Trigger<mapCollect>("MapPiece", 1000);
            GameObject points = At("Level1Points", 0, At("FlagPoints"));
            foreach (float x in new[] { 1100f, 1200f }) At("Point", x, points);
            // The flag starts at x 0. The test expects it to move to the next of the two points,
            // at x 1100 and 1200.
            flag = Trigger<goToFlag>("Flag", 0);
            (flag.BasicParent, flag.mat) = (points.transform.parent.gameObject, new Material(Shader.Find("Standard")));

            GameObject map = Host.Prefab("Map");
            for (int i = 0; i < 4; i++) Scenes.Child("Level" + i, map);
            for (int i = 0; i < 2; i++)
            {
                var m = boxes[i] = At("Box", 1300 + 100 * i).AddComponent<mapInBox>();
                m.gameObject.AddComponent<MapMarker>();
                (m.mapPrefab, m.mapPrefabTransform, m.text_decoy, m.consistMap) = (map, At().transform, At(), i == 0);
            }

            var arm = At().AddComponent<detect_enemy>();
            (arm.M_I_PROTAGONIST, arm.rotObj, arm.base1, hammer) = (true, At().transform, At().transform, arm.hammer = Body("Untagged", 1490));
            hammer.GetComponent<Rigidbody>().isKinematic = false;
            hammer.AddComponent<Animation>();
            hammer.AddComponent<hammer_hit>();
            foreach (float x in new[] { 1600f, 1500f })
            {
                // The loop builds the wall at x 1600 first and the one at 1500 last. This leaves
                // `wall` as the second, non-basic wall, since b_basicWall is x > 1500.
                wall = At("Wall", x).AddComponent<wall_manager>();
                (wall.b_basicWall, wall.mapArrow) = (x > 1500, At());
                // Each wall has six layer-16 pieces, 2 units apart, from its x onwards.
                for (int i = 0; i < 6; i++) At("Piece", x + 2 * i, wall.gameObject).AddComponent<BoxCollider>().gameObject.layer = 16;
            }
            var load = Trigger<loadSceneOnTrigger>("ToMenu", 1800);
            (load.sceneName, load.tags) = ("mainmenu", new List<string> { "Player" });
        });
        int cash = 0;
        // Won reports true only if cash rose since the last call. It also saves the new cash and
        // resets Time.timeScale to 1, so a level end that changed the time scale does not slow the
        // steps after it.
        bool Won() { int now = PlayerPrefs.GetInt(playerPrefz.CASH); bool won = now > cash; cash = now; Time.timeScale = 1; return won; }
        void Go(GameObject who, float x, float seconds = 0.1f) { who.transform.position = new Vector3(x, 0, 0); Host.Run(seconds); }

        // Level 1's intro walks the hero to his kick, cuts the camera, then hands play over.
        Host.Run(2.2f);
        // After 2.2 s the hero is at HeroRef (x 4) and playing "kick".
        Assert.True(intro.hero.transform.position == intro.heroRefp.position && Playing(intro.hero, "kick"));
        Host.Run(9.3f);
        // After a further 9.3 s the camera is at cPos4 and the after-intro object is active.
        Assert.True(intro.CAM.transform.position == intro.cPos4.position && gc.LEVEL1_After.activeSelf);
        // The props' break sounds play on past the broken props: the table's at the kick, the vase's at a punch.
        bool Sounds(string prop) { return System.Array.Exists(Object.FindObjectsOfType<AudioSource>(), a => a.isPlaying && a.clip.name == prop); }
        Assert.True(Sounds("prop") && !intro.table.activeSelf);
        Go(GameObject.Find("punch"), 1900);
        Assert.True(Sounds("Vase") && GameObject.Find("BrokenVase(Clone)"));

        // Level 2: the routes colour the guard's marker; once the gate opens he shoots.
        Go(police, 210);
        Assert.Same(l2.img1, police.GetComponent<MapMarker>().MarkerImage.sprite);
        Go(police, 220);
        Assert.Same(l2.img2, police.GetComponent<MapMarker>().MarkerImage.sprite);
        Assert.True(Host.Click(l2.GateButton));
        Host.Run(2.1f);
        Assert.Equal(90f, l2.Gate.transform.eulerAngles.y, 2);
        Assert.True(Playing(police, "shoot") && GameObject.Find("Bullet(Clone)"));

        // The plug puzzle flips and tilts the plug pressed.
        ui.plug(1);
        ui.plug(1);
        Assert.False(ui.plugs[0].GetComponent<states_plug>().state);
        Assert.Equal(300f, ui.plugs[0].transform.eulerAngles.x, 2);

        // Level 5's parachute intro ends in mode-3 controls.
        Object.FindObjectOfType<level5>().heroRun();
        Host.Run(6.1f);
        Assert.True(GamePlayUIController.playerMode == 3 && GamePlayUIController.instance.controls[2].activeSelf);

        // Level 3's third kill and level 4's next open the way, and each wins at its end.
        PlayerPrefs.SetInt("LevelNo", 3);
        for (int i = 0; i < 3; i++) gc.enemyKilledInfo();
        Host.Run(19.1f);
        // Three kills on level 3, then 19.1 s, give an active player3, door3 moved from (1, 0, 0)
        // to (0, 2, 0), and a rise in cash.
        Assert.True(pkg.player3.activeSelf && pkg.door3.transform.position == new Vector3(0, 2, 0) && Won());
        PlayerPrefs.SetInt("LevelNo", 4);
        gc.enemyKilledInfo();
        Go(player, 500, 9f);
        // Nine seconds after reaching the portal at 500, the "hero" object stands at Pos4's x of
        // 550.
        Assert.Equal(550f, GameObject.Find("hero").transform.position.x);
        portal.PilotKill();
        Host.Run(12f);
        Assert.True(!portal.pilot.activeSelf && Won());

        // The final room opens its exit at the fourth kill and wins; ray1 fails over water, wins over land.
        for (int i = 0; i < 4; i++, room.checkEnemy()) Assert.False(room.F_TRIG.activeSelf);
        room.endMachine();
        Assert.True(room.F_TRIG.activeSelf);
        Host.Run(6.1f);
        Assert.True(Won());
        PlayerPrefs.SetInt("LevelNo", 5);
        Host.Run(0.1f);
        // On level 5, the diver over the sea fails with the drowning text, while the cash still
        // rises, from the one over land.
        Assert.StartsWith("Player is drowned", gc.failText.text);
        Assert.True(Won());

        // robbery_l1 wins 3.5 s after the player comes, mapCollect at once, the flag at its end.
        Go(player, 900, 3.6f);
        Assert.True(Won());
        Go(player, 1000);
        Assert.True(Won());
        Go(player, 1100, 1.1f);
        // Reaching the first flag point moves the flag to the next point, at x 1200.
        Assert.Equal(1200f, flag.transform.position.x);
        Go(player, 1200);
        Assert.True(Won());

        // mapInBox opens on level 2's map or on the mission text.
        PlayerPrefs.SetInt("LevelNo", 2);
        foreach (mapInBox m in boxes) m.OPEN_NOW();
        Transform shown = GameObject.Find("Map(Clone)").transform;
        // On level 2 only the map's child at index 1, "Level1", is active.
        for (int i = 0; i < 4; i++) Assert.Equal(i == 1, shown.GetChild(i).gameObject.activeSelf);
        // The second box shows its text decoy at its own x of 1400.
        Assert.Equal(1400f, boxes[1].text_decoy.transform.position.x);

        // The hammer car's swings (b1) shift the second wall, then bring both walls down and fade.
        for (int i = 0; i < 3; i++)
        {
            HeroTests.Tap("b1");
            Host.Run(0.3f);
            // Each swing drives the hammer into the second wall's pieces at x 1508, then pulls it
            // back to 1490.
            Go(hammer, 1508, 0.05f);
            Go(hammer, 1490, 1f);
            // The first piece stays at 1500 after the first swing and sits at 1499.7 after the
            // second and third.
            Assert.Equal(i > 0 ? 1499.7f : 1500f, wall.transform.GetChild(0).position.x, 3);
        }
        // After the third swing the pieces are no longer kinematic and the basic wall's map arrow
        // is hidden. The fade image shows 2.2 s later.
        Assert.False(wall.transform.GetChild(4).GetComponent<Rigidbody>().isKinematic || wall_manager.basicWall.mapArrow.activeSelf);
        Host.Run(2.2f);
        Assert.True(GamePlayUIController.instance.fadeImage.gameObject.activeSelf);

        // loadSceneOnTrigger loads its scene for the tags it lists only.
        Go(police, 1800);
        // The guard carries the tag "guard", which is not in the trigger's list, so the scene
        // stays Game_Play.
        Assert.Equal("Game_Play", SceneManager.GetActiveScene().name);
        Go(player, 1800);
        Assert.Equal("mainmenu", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnEnemyHammerCarSwingsAgainAndAgainWhileThePlayerCarIsInItsTrigger()
    {
        Scenes.Start();
        GameObject car = null;
        Scenes.Build(() =>
        {
            var enemy = Trigger<detect_enemy>("EnemyHammerCar", 0);
            (enemy.rotObj, enemy.base1, enemy.hammer, enemy.hammer_hit_value) = (At().transform, At().transform, At("Hammer"), 1.5f);
            enemy.hammer.AddComponent<Animation>();
            (car = Body("Player", -20)).layer = 11;
            car.AddComponent<health_script>()._type = health_script.types.protagonist;
            var arm = car.AddComponent<detect_enemy>();
            (arm.M_I_PROTAGONIST, arm.rotObj, arm.base1, arm.hammer) = (true, At().transform, At().transform, At("PlayerHammer"));
            arm.hammer.AddComponent<Animation>();
        });
        Host.Run(0.5f);
        car.transform.position = Vector3.zero;
        // A swing every 1.5 s from the lock-on, each hitting from 0.2 s to 1 s into it.
        for (int i = 0; i < 3; i++)
        {
            // The first check comes 2 s after the car arrives. Later checks alternate 0.75 s
            // inside a hit and 0.75 s outside one: true at 2, 3.5 and 5 s, false at 2.75, 4.25 and
            // 5.75 s.
            Host.Run(i == 0 ? 2f : 0.75f);
            Assert.True(detect_enemy.HITHITHIT);
            Host.Run(0.75f);
            Assert.False(detect_enemy.HITHITHIT);
        }
        car.transform.position = new Vector3(-20, 0, 0);
        // The increment runs 0.25 s after each check. The flag must stay false at every check over
        // the 3 s after the car leaves.
        for (int i = 0; i < 12; i++, Host.Run(0.25f)) Assert.False(detect_enemy.HITHITHIT);
        Assert.Empty(Host.Errors);
    }
}
