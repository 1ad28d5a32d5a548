/*
 * Builds the Game_Play setup for the hero on foot, and shares some of its builders with the health
 * and level tests. GameController and HeroSounds are internal so the other test classes can reuse
 * them. Press and Tap hold a touch button for controlled lengths of time, so each test can check
 * whether a FixedUpdate read the press. Each test drives input through Host, steps time, and
 * asserts positions, animator states, tags and sounds.
 */
using System.Linq;
using GameStart;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The hero on foot, built as the Game_Play scene holds him.
public class HeroTests
{
    // The GameController on level 1: GamePlayController, its control sets, level objects and panels
    // (read by index: 1 fail, 2 win; the evade panel by name).
    internal static GamePlayController GameController()
    {
        // The "LevelNo" preference is set to 1 before GamePlayController is added, so the
        // controller starts on level 1.
        PlayerPrefs.SetInt("LevelNo", 1);
        var ui = Scenes.Root("GamePlayUIController").AddComponent<GamePlayUIController>();
        GameObject gc = Scenes.Root("GameController");
        gc.tag = "GameController";
        var game = gc.AddComponent<GamePlayController>();
        game.gpuiScript = ui;
        game.mainCamAudio = gc.AddComponent<AudioSource>();
        game.levelObjects = Scenes.Child("levels", gc);
        Scenes.Child("level1", game.levelObjects);
        // LEVELS_Z holds only the inactive "enemies1" child.
        game.LEVELS_Z = new[] { Scenes.Child("enemies1", gc, false) };
        game.allPanels = Scenes.Child("Panels", gc);
        foreach (string panel in new[] { "Pause", "Fail", "Win", "Evade" })
            Scenes.Child(panel, game.allPanels, panel == "Evade").transform.localScale = Vector3.zero;
        game.failText = Scenes.Child("failText", game.allPanels).AddComponent<Text>();
        // Points and time share a single Text, so both write to the same label.
        game.pointsText = game.timeText = Scenes.Child("pointsText", game.allPanels).AddComponent<Text>();
        return game;
    }

    // heroStates and the sound manager with its named clips.
    internal static void HeroSounds()
    {
        GameObject states = Scenes.Root("heroStates");
        states.AddComponent<heroStates>();
        // The clips are named "punch", "kick" and "heroHurt", and the tests check a voice's clip
        // by these names.
        states.AddComponent<soundManager>().clips = new[] { "punch", "kick", "heroHurt" }
            .Select(n => new soundManager.clipe { name = n, clip = Host.Asset<AudioClip>(n) }).ToArray();
    }

    static void MainCamera()
    {
        GameObject cam = Scenes.MainCamera().gameObject;
        // The camera sits at (0, 1.5, -5), looking along +z. Targets placed at (0, 1.5, 20) are
        // straight ahead of it.
        cam.transform.position = new Vector3(0, 1.5f, -5);
        cam.AddComponent<ThirdPersonOrbitCamBasic>();
    }

    // The camera behind the hero, the SOUNDS sources, the hero (controller, shrink list, IK, chase)
    // with his model, the touch canvas, and level 1's pickup: its reach, spot and object.
    static player_controller Hero()
    {
        GamePlayController game = GameController();
        MainCamera();
        GameObject sounds = Scenes.Root("SOUNDS");
        foreach (string s in new[] { "laser", "shrink" })
            Scenes.Child(s, sounds).AddComponent<AudioSource>().clip = Host.Asset<AudioClip>(s);
        HeroSounds();
        GameObject canvas = Scenes.Root("Canvas");
        GameObject hero = Scenes.Root("Player");
        hero.tag = "Player";
        hero.AddComponent<CharacterController>();
        hero.AddComponent<AudioSource>();
        hero.AddComponent<ObjectsList>();
        var ik = hero.AddComponent<GenericIks>();
        GameObject model = Scenes.Child("model", hero);
        ik.animator = model.AddComponent<Animator>();
        // leftHandIK is pointed at the hero's own transform.
        ik.leftHandIK = hero.transform;
        model.AddComponent<geneIkchild>();
        var combat = model.AddComponent<characterCombat>();
        combat.punchTrigger = "punch";
        combat.kickTrigger = "kick";
        var pc = hero.AddComponent<player_controller>();
        pc.laserGun = new player_controller.laserC { gunInHand = Scenes.Child("gunInHand", hero), gunInBack = Scenes.Child("gunInBack", hero) };
        pc.TRAIL = Scenes.Child("TRAIL", hero, false);
        pc.GENERATION_POINT = hero.transform;
        pc.shoot_Button = Scenes.Child("shoot", canvas);
        pc.cross_Hair = Scenes.Child("crossHair", canvas);
        pc.mainScript = game;
        var chase = hero.AddComponent<chaseManager>();
        chase.PROTAGONIST = hero;
        chase.POLICEMEN = new[] { Scenes.Root("police") };
        chase.police_star = Scenes.Child("policeStar", canvas);
        chase.army_star = Scenes.Child("armyStar", canvas);

        var ui = canvas.AddComponent<canvas_>();
        ui.hero = hero;
        Scenes.Button("punch", canvas, ui.punch1);
        Scenes.Button("kick", canvas, ui.kick1);
        Scenes.Button("crouch", canvas, ui.crouch);
        GameObject reach = Scenes.Root("pickReach");
        reach.transform.position = new Vector3(0, 0, 5);
        // The reach trigger at z 5 is what the walking hero enters after about a second at full
        // stick. The test expects this to show the pickup button.
        reach.AddComponent<BoxCollider>().isTrigger = true;
        reach.AddComponent<pickupButton>().button = Scenes.Child("pickup", canvas);
        // "pick1" at (1, 0, 6) is the spot that b2 is expected to move the hero to.
        Scenes.Root("pick1").transform.position = new Vector3(1, 0, 6);
        Scenes.Root("pickObj1").AddComponent<MapMarker>();
        return pc;
    }

    // A touch button held for one frame that holds fixed steps, as the controls read it in FixedUpdate.
    internal static void Press(string button)
    {
        Host.SetButton(button, true);
        // Holding for 0.05 s is meant to span at least one fixed step, so a FixedUpdate read sees
        // the button down.
        Host.Step(0.05f);
        Host.SetButton(button, false);
    }

    // A touch button down for one frame that ends before the next fixed step.
    internal static void Tap(string button)
    {
        Host.SetButton(button, true);
        // The step is half the time left until the next fixed step. For example, with fixedTime
        // 1.00, fixedDeltaTime 0.02 and time 1.01, it steps (1.02 − 1.01) / 2 = 0.005 s, so the
        // release comes before FixedUpdate runs again.
        Host.Step((Time.fixedTime + Time.fixedDeltaTime - Time.time) / 2);
        Host.SetButton(button, false);
    }

    static bool Playing(Animator anim, string state) { return anim.GetCurrentAnimatorStateInfo(0).IsName(state); }

    [Fact]
    public void StickMovesAndAnimatesHeroShrinkRayShrinksAimedObjectPickupButtonPicksUp()
    {
        Scenes.Start();
        player_controller pc = null;
        GameObject barrel = null;
        Scenes.Build(() =>
        {
            pc = Hero();
            barrel = Scenes.Root("barrel");
            // Layer 11 is the layer the shrink ray is expected to hit. The barrel sits on the
            // camera's line of sight, 25 units ahead.
            barrel.layer = 11;
            barrel.transform.position = new Vector3(0, 1.5f, 20);
            barrel.AddComponent<BoxCollider>();
        });
        Animator anim = pc.GetComponentInChildren<Animator>();
        GameObject pickButton = GameObject.Find("Canvas/pickup");
        Host.Run(0.1f);
        Assert.False(pickButton.activeSelf);

        Host.SetAxis("Vertical", 1f);
        Host.Run(1f);
        // One second at full stick brings the hero to about z 5, inside the pickup reach.
        Assert.InRange(pc.transform.position.z, 4.5f, 5.5f);
        Assert.True(Playing(anim, "run"));
        Assert.True(pickButton.activeSelf);
        // At a stick value of 0.3 the hero walks rather than runs.
        Host.SetAxis("Vertical", 0.3f);
        Host.Run(0.1f);
        Assert.True(Playing(anim, "walk"));
        Host.SetAxis("Vertical", 0f);
        Host.SetAxis("Horizontal", 1f);
        Host.Run(0.1f);
        // A 0.1 s turn is expected to give a yaw of 20 to 30 degrees, with the hero idle because
        // there is no forward input.
        Assert.InRange(pc.transform.eulerAngles.y, 20f, 30f);
        Assert.True(Playing(anim, "idle"));
        Host.SetAxis("Horizontal", 0f);

        // b1 draws the laser gun and aims; b4 fires at what the camera looks at.
        Press("b1");
        Assert.True(pc.laserGun.gunInHand.activeSelf);
        // Aiming narrows the camera's field of view to 45.
        Assert.Equal(45f, Camera.main.fieldOfView);
        Host.Run(1f);
        Tap("b4");
        Assert.True(GameObject.Find("SOUNDS/laser").GetComponent<AudioSource>().isPlaying);
        // A shot that misses before the hit is recorded (0.4 s) keeps that hit.
        barrel.transform.position += Vector3.right * 50;
        Host.Run(0.2f);
        Tap("b4");
        barrel.transform.position -= Vector3.right * 50;
        // The test has run about 0.5 s since the first shot, past the 0.4 s delay. The first
        // shot's hit must still tag the barrel "effected".
        Host.Run(0.3f);
        Assert.Equal("effected", barrel.tag);
        Assert.True(GameObject.Find("SOUNDS/shrink").GetComponent<AudioSource>().isPlaying);
        Host.Run(2f);
        // Two seconds after the hit, the barrel is shrunk to 0.1 scale.
        Assert.Equal(0.1f, barrel.transform.localScale.x, 3);
        Host.Run(11f);
        // After a further 11 s the barrel is back to full size and retagged "notEffected".
        Assert.Equal(1f, barrel.transform.localScale.x, 3);
        Assert.Equal("notEffected", barrel.tag);

        // b2 picks up from the level's pick spot; the pickup's second part (the controller's next
        // state) hides the object and starts the chase.
        Press("b2");
        Assert.Equal(new Vector3(1, 0, 6), pc.transform.position);
        Assert.True(Playing(anim, "pickup"));
        // The test plays "pickup2" directly, in place of the animation reaching it.
        anim.Play("pickup2");
        Host.Run(0.1f);
        Assert.False(GameObject.Find("pickObj1"));
        Assert.True(GameObject.Find("police"));
        Host.Run(4f);
        // Four seconds into the chase, statics_.objective_complete is expected to be set.
        Assert.True(statics_.objective_complete);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TouchPunchAndKickPlaySoundsOneAtATimeCrouchTogglesKeysAttackFromIdle()
    {
        Scenes.Start();
        player_controller pc = null;
        Scenes.Build(() => pc = Hero());
        Animator anim = pc.GetComponentInChildren<Animator>();
        AudioSource voice = pc.GetComponent<AudioSource>();
        Host.Run(0.1f);

        Assert.True(Host.Click(GameObject.Find("Canvas/punch")));
        // Both buttons are clicked in the same frame, but only the punch is expected to play:
        // state 1 of punch and hSTATE 4.
        Assert.True(Host.Click(GameObject.Find("Canvas/kick")));
        Assert.True(Playing(anim, "punch1"));
        Assert.Equal(4, heroStates.hSTATE);
        Host.Run(0.35f);
        // The punch sound starts some time within 0.35 s of the punch, not on the click.
        Assert.True(voice.isPlaying);
        Assert.Equal("punch", voice.clip.name);
        Host.Click(GameObject.Find("Canvas/kick"));
        Assert.True(Playing(anim, "kick1"));
        Assert.Equal(5, heroStates.hSTATE);
        // The kick stops the punch voice at once, and the kick sound then starts within 0.2 s.
        Assert.False(voice.isPlaying);
        Host.Run(0.2f);
        Assert.Equal("kick", voice.clip.name);
        Assert.True(voice.isPlaying);

        Host.Click(GameObject.Find("Canvas/crouch"));
        Assert.True(anim.GetBool("crouch"));
        Assert.True(Playing(anim, "crouch"));
        // A second click on crouch turns the bool back off.
        Host.Click(GameObject.Find("Canvas/crouch"));
        Assert.False(anim.GetBool("crouch"));

        // G punches from idle; H while running does not kick.
        Host.Run(0.1f);
        Host.SetKey(KeyCode.G, true);
        Host.Run(0.1f);
        Assert.True(anim.GetBool("punch"));
        // With the stick forward the hero runs, and the test expects H not to set "kick" while he
        // does.
        Host.SetAxis("Vertical", 1f);
        Host.Run(0.1f);
        Host.SetKey(KeyCode.H, true);
        Host.Run(0.1f);
        Assert.False(anim.GetBool("kick"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ThirdPersonStickMovesTappedRockShrinksAndGetsColliderBackKeyOpensAfter5s()
    {
        Scenes.Start();
        GameObject human = null, key = null, rock = null, line = null, twin = null;
        Scenes.Build(() =>
        {
            MainCamera();
            GameController();
            human = Scenes.Root("Human");
            human.tag = "Player";
            human.AddComponent<Rigidbody>();
            human.AddComponent<CapsuleCollider>();
            human.AddComponent<userControlThirdPerson>();
            key = Scenes.Root("key");
            key.transform.position = new Vector3(0, 0, 2);
            var box = key.AddComponent<BoxCollider>();
            // The key's trigger collider starts disabled.
            box.enabled = false;
            box.isTrigger = true;
            key.AddComponent<pickup>();

            var shooter = Scenes.Root("shooter").AddComponent<detectAndShoot>();
            shooter.TRAIL = Scenes.Child("trail", shooter.gameObject, false);
            shooter.WEAPON = shooter.gameObject;
            shooter.GenP = shooter.transform;
            // The line child starts inactive. It is expected to show while the rock shrinks and to
            // be hidden again afterwards.
            line = shooter.LineRenderer1 = Scenes.Child("line", shooter.gameObject, false);
            shooter.LR = line.AddComponent<LineRenderer>();
            rock = Scenes.Root("rock");
            rock.tag = "rock";
            rock.layer = 11;
            // The rock is tagged "rock", sits on layer 11, and is on the camera's line of sight at
            // the screen centre.
            rock.transform.position = new Vector3(0, 1.5f, 20);
            rock.AddComponent<MeshRenderer>();
            rock.AddComponent<SphereCollider>();
            rock.AddComponent<trigger1>();

            // A character of several looks: the chosen one (1-based) stays, and the stick walks it.
            twin = Scenes.Root("twin");
            twin.transform.position = new Vector3(10, 0, 0);
            twin.AddComponent<CharacterController>();
            twin.AddComponent<GenericIks>();
            var multiples = twin.AddComponent<player_multiples>();
            multiples.LIST = new[] { "look1", "look2" }.Select(n => Scenes.Child(n, twin)).ToArray();
            foreach (GameObject look in multiples.LIST) look.AddComponent<Animator>();
            // currentPlayer is 1-based, so 2 keeps LIST[1] and hides LIST[0].
            multiples.currentPlayer = 2;
        });
        var multi = twin.GetComponent<player_multiples>();
        Host.SetAxis("Vertical", 1f);
        Host.Run(1f);
        Host.SetAxis("Vertical", 0f);
        // The third-person human walks about 2 units in one second.
        Assert.InRange(human.transform.position.z, 1.8f, 2.2f);
        Assert.False(multi.LIST[0].activeSelf);
        Assert.True(Playing(multi.LIST[1].GetComponent<Animator>(), "walk"));
        // After PLAY_A("talking2"), the stick must leave the twin's z unchanged while that
        // animation plays.
        multi.PLAY_A("talking2");
        float z = twin.transform.position.z;
        Host.SetAxis("Vertical", 1f);
        Host.Run(0.1f);
        Host.SetAxis("Vertical", 0f);
        Assert.Equal(z, twin.transform.position.z);
        Assert.True(Playing(multi.anim, "talking2"));

        // A tap with b1 shoots what is under the finger.
        Host.SetMousePosition(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        Tap("b1");
        Assert.Equal("effected", rock.tag);
        // The shot hides the rock's renderer and disables its collider.
        Assert.False(rock.GetComponent<MeshRenderer>().enabled);
        Assert.False(rock.GetComponent<SphereCollider>().enabled);
        Assert.True(line.activeSelf);
        Host.Run(1.1f);
        Assert.Equal(0.1f, rock.transform.localScale.x, 3);
        Assert.True(rock.GetComponent<SphereCollider>().enabled);
        // Assert.Single checks that no second collider was added when the rock got its collider
        // back.
        Assert.Single(rock.GetComponents<Collider>());
        Assert.False(line.activeSelf);

        // The key has not opened after about 4.85 s of run time since the build.
        Host.Run(2.65f);
        Assert.False(GamePlayController.gotKey);
        Host.Run(0.2f);
        // It is open by about 5.05 s, and the key object is deactivated.
        Assert.True(GamePlayController.gotKey);
        Assert.False(key.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
