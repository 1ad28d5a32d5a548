/*
 * Builds level objects by hand and checks health and damage from contact to result. Static
 * builders make the HUD, the game controller, bodies, health bars and hitting objects. Each test
 * then swings parked colliders at targets with Punch and asserts health bars, animation states,
 * scores and fail panels. Every test calls Scenes.Start before Scenes.Build, and reads singletons
 * such as gameManager.instance only after the build has run. Each test ends by asserting that
 * Host.Errors is empty.
 */
using System.Linq;
using GameStart;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

// Health and damage, on objects built as a level holds them.
public class HealthTests
{
    // A level's HUD: inGameUiManager with its panels, gameManager counting the kills, and the ads.
    static inGameUiManager Hud()
    {
        Scenes.Ads();
        GameObject canvas = Scenes.Root("HUD");
        Text Text(string name, GameObject parent) { return Scenes.Child(name, parent).AddComponent<Text>(); }
        var ui = canvas.AddComponent<inGameUiManager>();
        ui.cfPanel = Scenes.Child("Controls", canvas);
        // The false argument creates the three result panels inactive, so the tests can tell when
        // game over or lose switches one of them on.
        ui.gameOverPanel = Scenes.Child("GameOver", canvas, false);
        ui.gameoverText = Text("Text", ui.gameOverPanel);
        ui.gameOverPanelRewardedVideo = Scenes.Child("GameOverVideo", canvas, false);
        ui.gameoverTextRewardVideo = Text("Text", ui.gameOverPanelRewardedVideo);
        // The WatchVideo button is wired to ui.watchVideoButton, and the car test later finds it
        // by the path HUD/GameOverVideo/WatchVideo.
        Scenes.Button("WatchVideo", ui.gameOverPanelRewardedVideo, ui.watchVideoButton);
        ui.losePanel = Scenes.Child("Lose", canvas, false);
        ui.loseText = Text("Text", ui.losePanel);
        var gm = canvas.AddComponent<gameManager>();
        // With scoresToWin at 5, the first kill in the health test is expected to show "1 / 5" in
        // scoreText.
        gm.scoresToWin = 5;
        gm.scoreText = Text("Score", canvas);
        gm.numberOfKills = Text("Kills", canvas);
        gm.cashEarned = Text("Cash", canvas);
        gm.HoverCashText = Text("HoverCash", canvas);
        return ui;
    }

    // The camera the vehicles follow, and the GameController that fails the level.
    static void Level()
    {
        GameObject cam = Scenes.Root("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<VehicleCamera>();
        // The bike test's fail text is read from the GamePlayController that this builds.
        HeroTests.GameController();
    }

    static Image Bar(string name) { return Scenes.Root(name).AddComponent<Image>(); }

    // A body of the given tag, with a ragdoll limb when it is a character.
    static GameObject Body(string name, string tag, bool character = true)
    {
        GameObject go = Scenes.Root(name);
        go.tag = tag;
        // A mass of 100 is used for every body. The test expects the first enemy to reach a z
        // speed of 5 from one punch.
        go.AddComponent<Rigidbody>().mass = 100;
        // Vehicles and other non-characters get only a box collider. The car test resizes it to 2
        // by 1 by 4.
        if (!character) go.AddComponent<BoxCollider>();
        else
        {
            go.AddComponent<CapsuleCollider>();
            go.AddComponent<ThirdPersonCharacter>();
            // The child "arm" stands in as a ragdoll limb. After the enemy dies, the test expects
            // its Rigidbody to be no longer kinematic.
            GameObject limb = Scenes.Child("arm", go);
            limb.AddComponent<Rigidbody>();
            limb.AddComponent<BoxCollider>();
        }
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        return go;
    }

    static CharHealth Npc(string name, CharHealth.type type, Vector3 at)
    {
        // The tag is the name, so the "enemy", "robot" and "hostage" NPCs can be matched against
        // the tag lists of fists and cars.
        GameObject go = Body(name, name);
        go.transform.position = at;
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<AICharacterControl>();
        go.AddComponent<MapMarker>();
        var health = go.AddComponent<CharHealth>();
        health.charType = type;
        // With maxHealth 50, the fist's first punch leaves the bar at 0.5, so each punch takes 25,
        // and the second punch kills.
        health.maxHealth = 50;
        // The gun child lets the test check that death unparents the weapon.
        health.weaponObject = Scenes.Child("gun", go);
        return health;
    }

    // Something that hits, of the given tag, out of the way until it is swung at a target.
    static Transform Thing(string tag, bool trigger = false)
    {
        GameObject thing = Scenes.Root(tag);
        thing.tag = tag;
        // Parking at (100, 100, 100) keeps the object clear of every body built near the origin,
        // so it touches nothing until Punch moves it.
        thing.transform.position = Vector3.one * 100;
        thing.AddComponent<BoxCollider>().isTrigger = trigger;
        return thing.transform;
    }

    // A melee hitbox: a kinematic fist that an animation swings.
    static hitbox Fist(params string[] tags)
    {
        Transform fist = Thing("punch", true);
        // The fist is a kinematic Rigidbody, so moving its transform produces trigger contacts
        // without physics pushing it around.
        fist.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        var box = fist.gameObject.AddComponent<hitbox>();
        // The hitbox reacts only to the tags listed here. One fist hits enemies, robots and
        // turrets, while the enemy fists hit only "Player".
        box.tags.AddRange(tags);
        return box;
    }

    static void Punch(Component fist, GameObject target)
    {
        // Moving onto the target and running 0.05 s gives one contact.
        fist.transform.position = target.transform.position;
        Host.Run(0.05f);
        // Parking the object again and running once more ends the contact, so the next Punch is a
        // fresh entry rather than a continued stay.
        fist.transform.position = Vector3.one * 100;
        Host.Run(0.05f);
    }

    [Fact]
    public void HitboxesPushAndHurtEnemiesRobotsTurretsWhoseDeathsScorePropsBreakAndThePlayerDies()
    {
        Scenes.Start();
        CharHealth enemy = null, robot = null;
        turretEnemyHealth turret = null;
        playerHealth player = null;
        GameObject crate = null;
        hitbox fist = null, enemyFist = null, enemyFist2 = null;
        Scenes.Build(() =>
        {
            // Only this test gives the HUD a game-over clip. Its one-shot count is later checked
            // to prove that a single game over happened.
            Hud().gameOverClip = Host.Asset<AudioClip>("gameOver");
            enemy = Npc("enemy", CharHealth.type.Enemy, new Vector3(0, 0, 10));
            enemy.healthBar = Bar("enemyBar");
            robot = Npc("robot", CharHealth.type.Robot, new Vector3(10, 0, 0));
            turret = Thing("turret").gameObject.AddComponent<turretEnemyHealth>();
            turret.transform.position = new Vector3(-10, 0, 0);
            // Setting both health and maxHealth to 50 makes the first punch read as a half bar at
            // 0.5.
            turret.health = turret.maxHealth = 50;
            turret.healthBar = Bar("turretBar");
            turret.explosion = Scenes.Child("explosion", turret.gameObject).AddComponent<ParticleSystem>();
            crate = Thing("crate").gameObject;
            crate.transform.position = new Vector3(0, 0, -10);
            var prop = crate.AddComponent<propHealth>();
            // With a totalHealth of 3 the crate survives two punches and breaks on the third. The
            // loop below checks that it is still active before each punch.
            prop.totalHealth = 3;
            prop.pref1 = Host.Prefab("crate pieces");
            fist = Fist("enemy", "robot", "turret");
            GameObject hero = Body("Player", "Player");
            hero.AddComponent<ThirdPersonUserControl>();
            player = hero.AddComponent<playerHealth>();
            player.charType = playerHealth.type.Human;
            player.healthBar = Bar("healthBar");
            // Two enemy fists are made. The second stays parked until the last blow, when it lands
            // in the same step as the first.
            enemyFist = Fist("Player");
            enemyFist2 = Fist("Player");
        });
        gameManager gm = gameManager.instance;
        // The short run lets the built components initialise before the first punch.
        Host.Run(0.1f);

        Punch(fist, enemy.gameObject);
        // Expects the punch to push the enemy to a z speed of 5, to three decimal places.
        Assert.Equal(5f, enemy.GetComponent<Rigidbody>().velocity.z, 3);
        Assert.Equal(0.5f, enemy.healthBar.fillAmount);
        // The hit state is read on animator layer 2, not on the base layer.
        Assert.True(enemy.GetComponent<Animator>().GetCurrentAnimatorStateInfo(2).IsName("hit"));
        Punch(fist, enemy.gameObject);
        // The second punch of 25 takes the enemy from 25 to 0.
        Assert.True(enemy.dead && enemy.forceApplied);
        Assert.Null(enemy.weaponObject.transform.parent);
        Assert.False(enemy.transform.Find("arm").GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("1 / 5", gm.scoreText.text);
        Punch(fist, robot.gameObject);
        Punch(fist, robot.gameObject);
        Assert.True(robot.GetComponent<Animator>().GetBool("fallback"));
        // The robot's death counts as the second score.
        Assert.Equal(2, gm.scores);
        Punch(fist, turret.gameObject);
        Assert.Equal(0.5f, turret.healthBar.fillAmount);
        Punch(fist, turret.gameObject);
        Assert.True(turret.explosion.isPlaying);
        // Assert.False on the component uses Unity's object truth test, so it passes only once the
        // turret has been destroyed.
        Assert.False(turret);
        // The turret's destruction adds the third score.
        Assert.Equal(3, gm.scores);
        for (int i = 0; i < 3; i++)
        {
            Assert.True(crate.activeSelf);
            Punch(fist, crate);
        }
        Assert.False(crate.activeSelf);
        // Expects the broken pieces to be spawned where the crate stood.
        Assert.Equal(crate.transform.position, GameObject.Find("crate pieces(Clone)").transform.position);

        Punch(enemyFist, player.gameObject);
        // One blow leaves the player at 0.75, so four blows kill: 1 − 4 × 0.25 = 0.
        Assert.Equal(0.75f, player.healthBar.fillAmount);
        for (int i = 0; i < 2; i++) Punch(enemyFist, player.gameObject);
        // Two fists land the last blow in one step: one death, one game over.
        enemyFist2.transform.position = player.transform.position;
        // This is the fourth blow, and both fists touch the player in the same step.
        Punch(enemyFist, player.gameObject);
        Assert.True(player.dead);
        Assert.False(player.GetComponent<ThirdPersonUserControl>().enabled);
        Assert.False(player.GetComponent<CapsuleCollider>().enabled);
        // At 4.5 s after death the game-over panel is still hidden.
        Host.Run(4.5f);
        Assert.False(inGameUiManager.instance.gameOverPanel.activeSelf);
        Host.Run(0.5f);
        // The panel appears by 5 s, and exactly one game-over one-shot played even though two
        // fists struck.
        Assert.True(inGameUiManager.instance.gameOverPanel.activeSelf);
        Assert.Equal(1, inGameUiManager.instance.aSource.oneShots);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CarExplodesAtZeroOffersTheVideoThatRevivesItAndRunningOverTheHostageFailsTheMission()
    {
        Scenes.Start();
        vehicleHealth car = null;
        CharHealth hostage = null;
        hitbox fist = null;
        Scenes.Build(() =>
        {
            Hud();
            GameObject body = Body("car", "car", false);
            // The 2 by 1 by 4 box gives the car a length along z, which it drives along towards
            // the hostage.
            body.GetComponent<BoxCollider>().size = new Vector3(2, 1, 4);
            car = body.AddComponent<vehicleHealth>();
            car.vehicleController = body.AddComponent<RCC_CarControllerV3>();
            car.maxHealth = 100;
            car.healthBar = Bar("carBar");
            car.explosion = Scenes.Child("explosion", body).AddComponent<ParticleSystem>();
            // The hostage stands at z 8, in the path of a car starting at the origin and moving
            // along +z.
            hostage = Npc("hostage", CharHealth.type.Pedestrian, new Vector3(0, 0, 8));
            // Adding "car" to the hostage's tags lets contact with the car count against it.
            hostage.tags.Add("car");
            fist = Fist("car");
            // With a damage of 50 against maxHealth 100, two punches bring the car to zero.
            fist.damage = 50;
        });
        inGameUiManager ui = inGameUiManager.instance;
        Host.Run(0.1f);

        Punch(fist, car.gameObject);
        // The car's bar is shown through the x scale of its transform, not through fillAmount: 100
        // − 50 gives 0.5.
        Assert.Equal(0.5f, car.healthBar.transform.localScale.x);
        Punch(fist, car.gameObject);
        Assert.True(car.explosion.isPlaying && car.destroyed);
        Assert.False(car.vehicleController.enabled);
        // Host.Click returns true when the object was clicked. The revive must restore full
        // health, re-enable the controller, stop the explosion and hide the video panel.
        Assert.True(Host.Click(GameObject.Find("HUD/GameOverVideo/WatchVideo")));
        Assert.Equal(100f, car.health);
        Assert.True(car.vehicleController.enabled);
        Assert.False(car.explosion.isPlaying);
        Assert.False(ui.gameOverPanelRewardedVideo.activeSelf);

        // Slower than velocityToDie the hostage lives; faster, the mission fails.
        foreach (float speed in new[] { 8f, 12f })
        {
            // Each pass resets the car to the origin and gives it a fresh speed, so only the speed
            // differs between the two runs.
            car.transform.position = Vector3.zero;
            car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
            Host.Run(1f);
            // At 8 the hostage must live and at 12 it must die. This brackets the threshold of 10
            // named in the comment above.
            Assert.Equal(speed > 10, hostage.dead);
        }
        // The game-over panel with the hostage text is expected within 3 s of that death.
        Host.Run(3f);
        Assert.True(ui.gameOverPanel.activeSelf);
        Assert.Equal("Hostage Is Killed.", ui.gameoverText.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BikeCrashesCostHealthOnceASecondWithSparksAndSoundAtZeroItFailsAndARestartIsWhole()
    {
        // The whole level is built twice, once for each way the bike can fail. The second build
        // also shows that a restart starts from full health.
        for (int run = 0; run < 2; run++)
        {
            Scenes.Start();
            HurdleDetection bike = null;
            Transform wall = null, water = null;
            Scenes.Build(() =>
            {
                Level();
                bike = Body("bike", "Player", false).AddComponent<HurdleDetection>();
                bike.healthBar = Bar("bikeBar");
                bike.spark = Host.Prefab("spark");
                bike.crashS = Host.Asset<AudioClip>("crash");
                // The wall and the water are parked tagged objects. Their tags "wall" and "Water"
                // choose the crash or the drowning.
                wall = Thing("wall");
                water = Thing("Water");
            });
            Host.Run(0.1f);
            Assert.Equal(1f, bike.healthBar.fillAmount);
            Punch(wall, bike.gameObject);
            Punch(wall, bike.gameObject);
            // Two crashes in quick succession cost only 0.02 in total, because only one crash per
            // second counts.
            Assert.Equal(0.98f, bike.healthBar.fillAmount, 3);
            Assert.NotNull(GameObject.Find("spark(Clone)"));
            Assert.Equal(bike.crashS, bike.GetComponent<AudioSource>().lastOneShot);
            if (run == 0)
            {
                // Forty-nine more crashes, about one second apart, bring the total to 50: 1 − 50 ×
                // 0.02 = 0, which fails the level.
                for (int i = 0; i < 49; i++)
                {
                    Host.Run(1f, 0.25f);
                    Punch(wall, bike.gameObject);
                }
                Assert.StartsWith("Plane Robot Bike is critically damaged!", GamePlayController.instance.failText.text);
            }
            else
            {
                // The water ends the run at once: the camera stops following the bike, and the
                // drowning text follows within 0.2 s.
                Punch(water, bike.gameObject);
                Assert.False(GameObject.Find("Main Camera").GetComponent<VehicleCamera>().enabled);
                Host.Run(0.2f);
                Assert.StartsWith("You're Drown!", GamePlayController.instance.failText.text);
            }
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void MechSwimmerAndProtagonistLoseHealthToHitsWithHurtAnimationAndSoundTheDeadFailAndARestartedMechIsHeardAgain()
    {
        Scenes.Start();
        // The scene is opened by name before building, so the fail panel's Restart button at
        // Canvas/allPanels/Fail/Restart can be clicked later.
        Host.Open("Game_Play");
        player_health_and_mech mech = null;
        player_controller_swim swimmer = null;
        health_script hero = null;
        Transform punch = null, bullet = null, wall = null;
        // The mech is built in a local function so that it can be built again after the restart
        // without repeating the setup.
        void Mech()
        {
            mech = Body("mech", "Player", false).AddComponent<player_health_and_mech>();
            mech.healthBar = Bar("mechBar");
            HeroTests.HeroSounds();
            // The enemy punch is a trigger, while the bullet and the wall below are solid
            // colliders.
            punch = Thing("enemyPunch", true);
        }
        Scenes.Build(() =>
        {
            Mech();
            swimmer = Body("swimmer", "swimmer", false).AddComponent<player_controller_swim>();
            swimmer.transform.position = Vector3.right * 10;
            swimmer.healthBar = Bar("swimBar");
            hero = Body("hero", "hero").AddComponent<health_script>();
            hero.transform.position = Vector3.left * 10;
            hero._type = health_script.types.protagonist;
            hero.Protagonist = true;
            hero.decrease_rate = 4;
            hero.HEALTH_BAR = Bar("heroBar");
            hero.playerDest = Host.Prefab("wreck");
            bullet = Thing("bullet");
            wall = Thing("wall");
        });
        Host.Run(0.1f);
        Punch(punch, mech.gameObject);
        // Each counted hit costs 0.03 of the bar, for the mech and for the swimmer alike.
        Assert.Equal(0.97f, mech.healthBar.fillAmount, 3);
        Assert.True(mech.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("getDamage2"));
        Assert.True(mech.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("heroHurt", mech.GetComponent<AudioSource>().clip.name);
        Punch(punch, swimmer.gameObject);
        Assert.Equal(0.97f, swimmer.healthBar.fillAmount, 3);
        // A bump into a wall does not keep out a punch that follows it.
        Host.Run(1.5f);
        foreach (Component body in new Component[] { mech, swimmer })
        {
            Punch(wall, body.gameObject);
            Punch(punch, body.gameObject);
        }
        // Of the wall bump and the punch, only the punch lowers the bar, from 0.97 to 0.94.
        Assert.Equal(0.94f, mech.healthBar.fillAmount, 3);
        Assert.Equal(0.94f, swimmer.healthBar.fillAmount, 3);

        // The protagonist (total 10, 4 a hit) counts one hit a second, and fails 4 s after dying.
        Punch(bullet, hero.gameObject);
        Punch(bullet, hero.gameObject);
        // Of two bullets within one second, only one counts: (10 − 4) / 10 = 0.6.
        Assert.Equal(0.6f, hero.HEALTH_BAR.fillAmount, 3);
        Host.Run(1f);
        Punch(bullet, hero.gameObject);
        Host.Run(1f);
        Punch(bullet, hero.gameObject);
        // One second apart, the next bullets take health from 6 to 2 and then below zero, which
        // kills the hero.
        Assert.True(hero.isDead);
        // The bar is expected to stop at 0 rather than show a negative amount.
        Assert.Equal(0f, hero.HEALTH_BAR.fillAmount);
        // The test expects two copies of the wreck prefab after this sequence.
        Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name == "wreck(Clone)"));
        Host.Run(3.8f);
        // The fail text is still empty at 3.8 s after death and is set by 4 s.
        Assert.Equal("", GamePlayController.instance.failText.text);
        Host.Run(0.2f);
        Assert.Equal("Beast gangster defeated!", GamePlayController.instance.failText.text);

        // Restarted, the mech hurt again hears its hurt clip again.
        Assert.True(Host.Click(GameObject.Find("Canvas/allPanels/Fail/Restart")));
        // One step lets the restart take effect before the mech is built again into the reloaded
        // scene.
        Host.Step();
        Scenes.Build(Mech);
        Host.Run(0.1f);
        Punch(punch, mech.gameObject);
        Assert.True(mech.GetComponent<AudioSource>().isPlaying);
        // The null-conditional ?. turns a missing clip into a failed equality rather than a
        // NullReferenceException.
        Assert.Equal("heroHurt", mech.GetComponent<AudioSource>().clip?.name);
        Assert.Empty(Host.Errors);
    }
}
