/*
 * Builds enemies as bare GameObjects carrying the components each enemy script is given in the
 * game scene. Each enemy is run against a player through simulated time, and the tests check its
 * movement, aim, fire rate, damage and death. Player, Enemy<T>, GameController, Shot and Soldier
 * are shared builders. Tests call Scenes.Start, create objects inside Scenes.Build, then advance
 * with Host.Run or Host.Step. Shots tells bullets of different shooters apart by the speed each
 * shooter gives them. Every test except the rocket one ends by requiring Host.Errors to be empty.
 */
using System.Linq;
using GameStart;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

// Enemies, built as the Game_Play scene holds them.
public class EnemiesTests
{
    static GameObject Player(Vector3 at)
    {
        GameObject player = Scenes.Root("Player");
        player.tag = "Player";
        player.transform.position = at;
        // The capsule is raised one unit so the collider stands on the ground at the given
        // position. The kinematic rigidbody lets triggers register the player while tests move him
        // by setting his position.
        player.AddComponent<CapsuleCollider>().center = Vector3.up;
        player.AddComponent<Rigidbody>().isKinematic = true;
        return player;
    }

    static T Enemy<T>(string name, Vector3 at) where T : Component
    {
        GameObject enemy = Scenes.Root(name);
        enemy.transform.position = at;
        enemy.AddComponent<Animator>();
        enemy.AddComponent<NavMeshAgent>();
        // Animator and NavMeshAgent are added before T, so both already exist on the object when
        // the enemy script is attached.
        return enemy.AddComponent<T>();
    }

    static GamePlayController GameController()
    {
        GameObject gc = Scenes.Root("GameController");
        gc.tag = "GameController";
        var game = gc.AddComponent<GamePlayController>();
        game.gpuiScript = gc.AddComponent<GamePlayUIController>();
        game.levelObjects = Scenes.Child("Levels", gc);
        Scenes.Child("Level1", game.levelObjects);
        // Level1Objects and Key start inactive; the villain test watches Key become active and
        // move.
        game.LEVELS_Z = new[] { Scenes.Child("Level1Objects", gc, false) };
        game.key = Scenes.Child("Key", gc, false);
        return game;
    }

    static GameObject Shot(bool pooled)
    {
        GameObject shot = Host.Prefab("Shot");
        shot.AddComponent<Rigidbody>();
        // Only pooled shots get bullet_off; the robot and flyer shots are plain rigidbodies.
        if (pooled) shot.AddComponent<bullet_off>();
        return shot;
    }

    static Rigidbody[] Shots(float speed)
    {
        // Bullets are matched by clone name and by speed, so shots from the 20-speed gunner, the
        // 30-speed robot and the 40-speed flyer are counted separately even when they share one
        // prefab name.
        return Object.FindObjectsOfType<Rigidbody>().Where(r => r.name == "Shot(Clone)" && Mathf.Approximately(r.velocity.magnitude, speed)).ToArray();
    }

    [Fact]
    public void ArmyManChasesTurnsAndShootsTheHeroAndTheGuardGoesBackToItsPost()
    {
        Scenes.Start();
        health_script health = null;
        enemy_controller army = null;
        enemy_controller1 guard = null;
        Scenes.Build(() =>
        {
            // The player stands 30 along z from the army man at the origin and takes damage at a
            // rate of 1, starting from 100.
            health = Player(new Vector3(0, 0, 30)).AddComponent<health_script>();
            health._type = health_script.types.protagonist;
            health.Protagonist = true;
            health.total_health = 100;
            health.decrease_rate = 1;
            Scenes.Root("heroStates").AddComponent<heroStates>();
            army = Enemy<enemy_controller>("ArmyMan", Vector3.zero);
            army.ENEMY_TYPE = enemy_controller.etypes.armyMan;
            army.muzzleFlash = Scenes.Child("Muzzle", army.gameObject, false);
            army.bullet_origin = Scenes.Child("Gun", army.gameObject).transform;
            army.bullet_origin.localPosition = new Vector3(0, 1, 1);
            guard = Enemy<enemy_controller1>("Guard", new Vector3(20, 0, 30));
            // The guard's post is (20,0,30). It is given a checkDistance of 3, an attackDistance
            // of 15 and a stoppingDistance1 of 1.
            guard.checkDistance = 3;
            guard.attackDistance = 15;
            guard.stoppingDistance1 = 1;
        });

        // The army man runs at the hero until within checkDistance (10), then faces him and fires every 0.4 s;
        // the hero's health takes a hit (4) a second.
        Host.Run(6f);
        // Starting 30 away and stopping within 10 of the hero leaves the army man near z = 20.
        Assert.InRange(army.transform.position.z, 19.5f, 20.5f);
        Assert.True(army.GetComponent<Animator>().GetBool("attack"));
        Assert.InRange(Vector3.Angle(army.transform.forward, health.transform.position - army.transform.position), 0f, 1f);
        // Health falls from 100 to 96 over the first 6 s, then by another 4 in the next 1.5 s.
        Assert.Equal(96f, health.current_health);
        Host.Run(1.5f);
        Assert.Equal(92f, health.current_health);

        // The guard stays at its post until the hero comes within attackDistance (15) of it, and walks back when he leaves.
        Assert.Equal(new Vector3(20, 0, 30), guard.transform.position);
        // At (7,0,30) the hero is 13 from the guard's post, inside its attackDistance of 15.
        health.transform.position = new Vector3(7, 0, 30);
        Host.Run(3.5f);
        Assert.True(guard.GetComponent<Animator>().GetBool("attack"));
        Assert.InRange(Vector3.Distance(guard.transform.position, health.transform.position), 2f, 3f);
        // Moved to (0,0,45), the hero is well out of reach. The guard must end 2.5 to 3 from its
        // post with its run flag off.
        health.transform.position = new Vector3(0, 0, 45);
        Host.Run(3.5f);
        Assert.InRange(Vector3.Distance(guard.transform.position, new Vector3(20, 0, 30)), 2.5f, 3f);
        Assert.False(guard.GetComponent<Animator>().GetBool("run"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ArmyMenKilledByTheHerosPunchesStopPlayTheirDeathAndOpenTheirBoxesOrOnLevel5TheFinalRoomsExit()
    {
        // The same scene is built for level 2 and for level 5; only level 5 is expected to open
        // the final room's exit.
        foreach (int level in new[] { 2, 5 })
        {
            Scenes.Start();
            playerPrefz.setCurrentLevel(level);
            // The Game_Play scene is opened before building, and the objects made below are added
            // to it.
            Host.Open("Game_Play");
            health_script hero = null;
            finalRoom room = null;
            GameObject fist = null;
            var men = new enemy_controller[4];
            Scenes.Build(() =>
            {
                hero = Player(new Vector3(0, 0, 6)).AddComponent<health_script>();
                hero._type = health_script.types.protagonist;
                (hero.Protagonist, hero.total_health, hero.decrease_rate) = (true, 100, 1);
                Scenes.Root("heroStates").AddComponent<heroStates>();
                fist = Scenes.Root("Fist");
                // The fist is tagged hand and parked at (100,100,100), far from every man, until a
                // punch is staged.
                fist.tag = "hand";
                fist.transform.position = Vector3.one * 100;
                fist.AddComponent<BoxCollider>().isTrigger = true;
                fist.AddComponent<Rigidbody>().isKinematic = true;
                room = Scenes.Root("final_room_1").AddComponent<finalRoom>();
                (room.F_ARROW, room.F_TRIG) = (Scenes.Child("Arrow", room.gameObject), Scenes.Child("Trigger", room.gameObject));
                // A box (first) and its army man, each pair under one object.
                for (int i = 0; i < 4; i++)
                {
                    GameObject pair = Scenes.Root("BoxAndArmyMan");
                    // Each box is placed 5 behind its army man on z. The box is the pair's first
                    // child, which the final check reads through the man's parent.
                    var box = Scenes.Child("Box", pair).AddComponent<mapInBox>();
                    box.gameObject.AddComponent<MapMarker>();
                    box.transform.position = new Vector3(2 * i - 3, 0, -5);
                    box.text_decoy = Scenes.Child("Text", pair);
                    GameObject man = Scenes.Child("ArmyMan", pair);
                    man.transform.position = new Vector3(2 * i - 3, 0, 0);
                    man.AddComponent<Animator>();
                    man.AddComponent<NavMeshAgent>();
                    man.AddComponent<BoxCollider>();
                    man.AddComponent<Rigidbody>();
                    man.AddComponent<health_script>()._type = health_script.types.rivals;
                    men[i] = man.AddComponent<enemy_controller>();
                    men[i].ENEMY_TYPE = enemy_controller.etypes.armyMan;
                    men[i].muzzleFlash = Scenes.Child("Muzzle", man, false);
                    men[i].bullet_origin = Scenes.Child("Gun", man).transform;
                    men[i].bullet_origin.localPosition = new Vector3(0, 1, 1);
                    men[i].BC = Scenes.Child("Attack", man);
                    men[i].BC.AddComponent<BoxCollider>();
                }
            });
            Host.Run(1.1f);
            // Within 1.1 s the men have already hurt the hero, which shows they are attacking
            // before the punches start.
            Assert.True(hero.current_health < 100);

            // One punch (10 of 10) kills; on level 5 the fourth death shows the exit arrow.
            foreach (enemy_controller man in men)
            {
                // The arrow must stay hidden until all four men are down, so it is checked before
                // each punch.
                Assert.False(room.F_ARROW.activeSelf);
                // A punch is staged by moving the trigger fist onto the man for 0.05 s and then
                // parking it away again.
                fist.transform.position = man.transform.position;
                Host.Run(0.05f);
                fist.transform.position = Vector3.one * 100;
                Host.Run(0.05f);
            }
            Assert.Equal(level == 5, room.F_ARROW.activeSelf);
            float health = hero.current_health;
            Host.Run(2f);
            // With every man dead, two more seconds must leave the hero's health unchanged.
            Assert.Equal(health, hero.current_health);
            foreach (enemy_controller man in men)
            {
                Animator anim = man.GetComponent<Animator>();
                Assert.True(!anim.GetBool("attack") && anim.GetCurrentAnimatorStateInfo(0).IsName("death"));
                Transform box = man.transform.parent.GetChild(0);
                // On levels other than 5, each dead man's box text is moved onto its box; on level
                // 5 it is not.
                Assert.Equal(level != 5, box.GetComponent<mapInBox>().text_decoy.transform.position == box.position);
            }
            Assert.Empty(Host.Errors);
        }
    }

    // A soldier at the origin facing -x, its trigger of the given radius, and the player (health 1000) at z; the game has started.
    static enemyAI Soldier(float range, float z, out playerHealth health, System.Action<enemyAI> more = null)
    {
        Scenes.Start();
        playerHealth hp = null;
        enemyAI soldier = null;
        inGameUiManager ui = null;
        Scenes.Build(() =>
        {
            Scenes.Ads();
            ui = Scenes.Root("inGameUiManager").AddComponent<inGameUiManager>();
            ui.objectivePanel = Scenes.Child("ObjectivePanel", ui.gameObject);
            ui.cfPanel = Scenes.Child("CF2Panel", ui.gameObject, false);
            GameObject player = Player(new Vector3(0, 0, z));
            hp = player.AddComponent<playerHealth>();
            hp.maxHealth = 1000;
            hp.healthBar = Scenes.Child("HealthBar", player).AddComponent<Image>();
            Scenes.Root("Camera").AddComponent<ThirdPersonOrbitCamBasic>().player = player.transform;
            soldier = Enemy<enemyAI>("Soldier", Vector3.zero);
            // A yaw of -90 faces the soldier along -x, so turning toward a player on +z is a real
            // 90° turn.
            soldier.transform.rotation = Quaternion.Euler(0, -90, 0);
            var trigger = soldier.gameObject.AddComponent<SphereCollider>();
            trigger.isTrigger = true;
            trigger.radius = range;
            soldier.enemyParameter = new enemyAI.enemy
            {
                muzzle = Scenes.Child("Muzzle", soldier.gameObject).AddComponent<ParticleSystem>(),
                bulletPosition = Scenes.Child("Gun", soldier.gameObject).transform,
                aSource = soldier.gameObject.AddComponent<AudioSource>(),
                decisionDelay = 1,
                fireDelay = 0.5f,
                damage = 1,
            };
            soldier.enemyParameter.bulletPosition.localPosition = new Vector3(0, 1, 0.6f);
            // The optional callback edits the soldier inside the same build, before the scene
            // starts running.
            more?.Invoke(soldier);
        });
        // The objective panel is dismissed after the build, which the soldier tests treat as the
        // start of play.
        ui.showObjectivePanel(false);
        health = hp;
        return soldier;
    }

    [Fact]
    public void SoldierTurnsToAndShootsThePlayerInItsRangeThenChasesWhenHeLeaves()
    {
        // ~0 sets every bit of aimLayer, so the soldier's aim is tested against all layers.
        enemyAI soldier = Soldier(10, 6, out playerHealth health, s => s.aimLayer = ~0);
        // In range it stops, turns to the player and, after decisionDelay (1 s), shoots him once (1);
        // fireDelay (0.5 s) and another decisionDelay later it shoots again.
        Host.Run(0.9f);
        Assert.Equal(1000f, health.currentHealth);
        Assert.Equal(0f, Vector3.Angle(soldier.transform.forward, Vector3.forward), 1);
        Host.Run(0.3f);
        Assert.True(soldier.GetComponent<Animator>().GetBool("fire"));
        Assert.Equal(999f, health.currentHealth);
        Host.Run(1f);
        Assert.Equal(999f, health.currentHealth);
        // The second shot lands at about 2.5 s, the sum of 1 + 0.5 + 1, which is why health is
        // still 999 at 2.2 s and 998 at 2.7 s.
        Host.Run(0.5f);
        Assert.Equal(998f, health.currentHealth);

        // Out of range it stops shooting and walks to where it last saw him.
        health.transform.position = new Vector3(0, 0, 20);
        Host.Step();
        float left = health.currentHealth;
        Host.Run(2.5f);
        Assert.Equal(left, health.currentHealth);
        // The soldier must stop just short of z = 6, the spot where it last saw the player.
        Assert.InRange(soldier.transform.position.z, 5.9f, 6f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SuperSoldiersBlastHitsThePlayerOnceAndEndsWhenHeLeavesWhileItCharges()
    {
        GameObject effect = null;
        enemyAI soldier = Soldier(5, 3, out playerHealth health, s =>
        {
            s.enemyType = enemyAI.enemyTypes.superSoldier;
            // The super soldier is stationary and has its own collider, rigidbody and CharHealth.
            // Its blast affects only objects tagged Player.
            s.isStationary = true;
            s.gameObject.AddComponent<CapsuleCollider>();
            s.gameObject.AddComponent<Rigidbody>();
            s.gameObject.AddComponent<CharHealth>();
            effect = Scenes.Child("Effect", s.gameObject, false);
            s.superSoldierParameters = new enemyAI.superSoldier { effect = effect, tags = new() { "Player" } };
        });
        // In its range it starts a blast; the animator (played here as its controller would) charges, then blasts.
        Host.Run(0.05f);
        Animator anim = soldier.GetComponent<Animator>();
        // Within 0.05 s of the player being in range, the attack starts and the soldier becomes
        // invincible.
        Assert.True(soldier.superSoldierParameters.initiateAttack && soldier.enemyHealth.invincible);
        // Layer 2 is driven by hand, idle-charge first and then Attack1, since no animator
        // controller runs these states here.
        anim.Play("attack_1_idle", 2);
        Host.Run(0.5f);
        Assert.True(effect.activeSelf);
        anim.Play("Attack1", 2);
        // The player steps out of its trigger, still within the blast's radius (10): the blast goes off once (100).
        health.transform.position = new Vector3(0, 0, 8);
        Host.Run(0.7f);
        // One blast takes 100, so 1000 becomes 900, and no second hit follows.
        Assert.Equal(900f, health.currentHealth);
        Host.Run(5.1f);
        // About 5 s later the attack has fully reset: no attack, no invincibility, no kinematic
        // body and the effect hidden.
        Assert.False(soldier.superSoldierParameters.initiateAttack || soldier.enemyHealth.invincible || soldier.GetComponent<Rigidbody>().isKinematic || effect.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void VillainChasesAttacksLosesBarOnPunchesAndKicksAndShowsTheKeyAfterItsEighthHit()
    {
        Scenes.Start();
        playerPrefz.setCurrentLevel(1);
        GamePlayController game = null;
        kickPunch_vil_AI villain = null;
        GameObject fist = null;
        Scenes.Build(() =>
        {
            game = GameController();
            Scenes.Root("enemySoundManager").AddComponent<AudioSource>();
            Player(new Vector3(0, 0, 10));
            Scenes.Root("heroStates").AddComponent<heroStates>();
            fist = Scenes.Root("Fist");
            fist.AddComponent<BoxCollider>().isTrigger = true;
            fist.AddComponent<Rigidbody>().isKinematic = true;
            villain = Enemy<kickPunch_vil_AI>("Villain", Vector3.zero);
            villain.gameObject.AddComponent<CharacterController>();
            // With stoppingDist 2 and the player at z = 10, the villain is expected to halt
            // between z = 5 and 6 and start punching or kicking.
            villain.stoppingDist = 2;
            villain.uplevel1 = true;
            for (int i = 0; i < 3; i++) Scenes.Child("Part" + i, villain.gameObject);
            // The health bar image is the only child of the villain's third child, Part2, which is
            // where the test reads it.
            Scenes.Child("Bar", villain.transform.GetChild(2).gameObject).AddComponent<Image>();
        });
        fist.transform.position = Vector3.left * 50;
        Host.Run(2f);
        Assert.InRange(villain.transform.position.z, 5f, 6f);
        AnimatorStateInfo state = villain.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        Assert.True(state.IsName("punch1") || state.IsName("kick1"));

        // Each punch or kick takes a third of 0.1 off the bar (uplevel1); the eighth shows the key.
        Image bar = villain.transform.GetChild(2).GetChild(0).GetComponent<Image>();
        for (int hit = 1; hit <= 8; hit++)
        {
            Assert.False(game.key.activeSelf);
            // Odd hits are punches and even hits are kicks, so both tags are covered.
            fist.tag = hit % 2 == 0 ? "kick" : "punch";
            fist.transform.position = villain.transform.position;
            Host.Step(0.02f);
            fist.transform.position = Vector3.left * 50;
            // Each hit takes 0.1/3 off the bar, so after hit 8 it reads 1 - 0.8/3, about 0.733.
            Assert.Equal(1f - hit * 0.1f / 3f, bar.fillAmount, 3);
            Assert.True(villain.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("getDamage2"));
            // Each hit is followed by 1.3 s so the damage reaction ends before the next one.
            Host.Run(1.3f);
        }
        Assert.True(game.key.activeSelf);
        // The key appears 0.6 above the villain's position.
        Assert.Equal(villain.transform.position + Vector3.up * 0.6f, game.key.transform.position);

        // The hero steps out of its reach and back three times: it still swings once a punch (0.3 s) or kick (1.2 s) is over.
        Transform hero = heroStates.player.transform;
        // The hero steps 10 out of reach and back three times, one step each, without the villain
        // getting a full swing in.
        for (int i = 0; i < 6; i++)
        {
            hero.position += (i % 2 == 0 ? 10 : -10) * Vector3.forward;
            Host.Step();
        }
        Animator anim = villain.GetComponent<Animator>();
        float swung = Time.time, last = 0;
        bool kick = anim.GetCurrentAnimatorStateInfo(0).IsName("kick1");
        for (int i = 0; i < 180; i++)
        {
            Host.Step();
            AnimatorStateInfo swing = anim.GetCurrentAnimatorStateInfo(0);
            // A drop in normalizedTime means a new swing began. The gap since the last one must
            // exceed 1.15 s after a kick or 0.25 s after a punch, which leaves a little slack
            // below 1.2 and 0.3.
            if (swing.normalizedTime < last)
            {
                Assert.True(Time.time - swung > (kick ? 1.15f : 0.25f));
                (swung, kick) = (Time.time, swing.IsName("kick1"));
            }
            last = swing.normalizedTime;
        }
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EnemyRobotsChaseAndShootTheHeroSwapFormsAndDie()
    {
        Scenes.Start();
        GameObject playerRobot = null;
        robotBehaviourAI chaser = null;
        roboEnemyStates states = null;
        EnemyRobotScript robot = null;
        Scenes.Build(() =>
        {
            GameController();
            var pool = Scenes.Root("PoolManager").AddComponent<torvonoPoolManager>();
            // The pool holds one bullet type, the pooled shot, with five slots.
            pool.arrayAll = new[] { new torvonoPoolManager.bullets { bulletPrefab = Shot(true), size1 = new GameObject[5] } };
            GameObject hero = Scenes.Root("Hero");
            playerRobot = Scenes.Child("PlayerRobot", hero);
            Scenes.Child("center", playerRobot).transform.localPosition = Vector3.up;

            chaser = Enemy<robotBehaviourAI>("RobotAI", new Vector3(0, 0, -20));
            chaser.follow = true;
            // The chaser starts at z = -20 and is to stop 10 from its target. distance1 is that
            // stopping distance.
            chaser.distance1 = 10;
            var gun = Scenes.Child("Gun", chaser.gameObject).AddComponent<gunner_>();
            gun.spawnPoint = gun.transform;
            gun.time1 = 0.5f;
            // The chaser's gun waits 0.5 between shots, and its bullets are counted at speed 20.
            gun.speed = 20;

            GameObject vehicle = Scenes.Root("EnemyRoboCar");
            vehicle.transform.position = new Vector3(30, 0, 0);
            states = vehicle.AddComponent<roboEnemyStates>();
            states.type = roboEnemyStates.TYPES.car;
            GameObject path = Scenes.Root("Path");
            vehicle.AddComponent<hoMove>().path = path.AddComponent<PathManager>();
            Scenes.Child("Point", path).transform.position = new Vector3(30, 0, 100);
            vehicle.AddComponent<MapMarker>();
            GameObject transformer = Scenes.Child("Transform", vehicle, false);
            Scenes.Child("Model", transformer).AddComponent<Animator>();
            GameObject robo = Scenes.Child("Robot", vehicle, false);
            states.state_OBJECTS = new[] { Scenes.Child("Vehicle", vehicle), transformer, robo };
            robo.AddComponent<Animator>();
            robot = robo.AddComponent<EnemyRobotScript>();
            Scenes.Child("Explosion", robo, false);
            robot.PoliceCar = Scenes.Child("PoliceCar", hero, false);
            robot.PlayerRobot = playerRobot;
            robot.roboHealthbar = Scenes.Child("Health", robo).AddComponent<Image>();
            robot.Robobullet = Shot(false);
            robot.RobobulletSpawn = robo.transform;
            robot.speed = 30;
        });
        // The enemies aim at the player robot through the shared static target, set after the
        // build.
        statics_.protaganistTarget = playerRobot.transform;
        states.GetComponent<hoMove>().StartMove();

        // robotBehaviourAI walks to distance1 of protaganistTarget, stops, and a second on fires pooled bullets.
        Host.Run(3.5f);
        // After 3.5 s the chaser stands about 10 from the player robot at the origin.
        Assert.InRange(chaser.transform.position.z, -10.5f, -9.5f);
        Host.Run(1.2f);
        Assert.Single(Shots(20));

        // As a robot (swapped by its path's event) the enemy stops on its path and fires every second.
        states.swapToRobot();
        Vector3 stop = states.transform.position;
        Host.Run(3.7f);
        Assert.True(states.mp.isActive);
        Assert.Equal(stop, states.transform.position);
        Assert.Equal(2, Shots(30).Length);

        // Beyond 50 it swaps back to the vehicle and drives on; the chasing robot, out of its range, holds its fire.
        playerRobot.transform.position = Vector3.left * 60;
        Host.Run(0.5f);
        Assert.False(chaser.GetComponentInChildren<gunner_>().continueShooting);
        Host.Run(1.1f);
        Assert.True(states.state_OBJECTS[0].activeSelf);
        Assert.NotEqual(stop, states.transform.position);

        // A car robot dies on its eighth hit (0.14 each): it counts, and retires after 2 s.
        Host.Run(4.5f);
        // The player robot is put 10 beside the enemy so the robot form comes back and stays in
        // range for the hits.
        playerRobot.transform.position = states.transform.position + Vector3.left * 10;
        states.swapToRobot();
        Host.Run(1.6f);
        // Seven hits take 0.98 off the health and leave the kill count at 0. The eighth reaches
        // 1.12 and counts one death.
        for (int i = 0; i < 7; i++) robot.decreaseByOneHit();
        Host.Step();
        Assert.Equal(0, GamePlayController.ENEMIES_DEAD);
        robot.decreaseByOneHit();
        Host.Step();
        Assert.Equal(1, GamePlayController.ENEMIES_DEAD);
        Assert.False(states.mp.isActive);
        Host.Run(2.1f);
        // Two seconds after the death the robot object is switched off.
        Assert.False(robot.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void EnemyRobotLaunchesRocketsOnItsAnimationEvent()
    {
        Scenes.Start();
        robotBehaviourAI robot = null;
        Scenes.Build(() =>
        {
            TransformWeaponsTests.Pool();
            robot = Enemy<robotBehaviourAI>("RobotAI", new Vector3(0, 0, -20));
            Scenes.Child("Gun", robot.gameObject).AddComponent<gunner_>();
            TransformWeaponsTests.Rockets(robot.gameObject);
            statics_.protaganistTarget = Scenes.Root("Hero").transform;
        });
        Host.Step();
        // This body makes no assertions of its own; every check runs inside the shared FireRockets
        // helper.
        TransformWeaponsTests.FireRockets(robot);
    }

    [Fact]
    public void SkyEnemiesComeUpHighAndFireTurretsAimAtTheActiveFormAndTheirShotsHomeOnThePlayer()
    {
        Scenes.Start();
        // playerMode is a static, set before the build so the sky enemies start with it already in
        // place.
        GamePlayUIController.playerMode = 2;
        GameObject car = null, robot = null, sky = null;
        EnemyFlyFightingScript flyer = null;
        turret_gun_ turret = null;
        EnemyGunTarget gun = null;
        Scenes.Build(() =>
        {
            // The player car stands at height 50, above the 40 at which the sky package is called.
            car = Player(new Vector3(0, 50, 0));
            Scenes.Child("target", car);
            robot = Scenes.Child("PlayerRobot", Scenes.Root("Robots"), false);
            robot.transform.position = new Vector3(30, 40, 20);
            sky = Scenes.Child("Fly_Enemy_Pkg", Scenes.Root("Fly_EPkg"), false);
            car.AddComponent<enemiesInSky>().fly_enemy_pkg = sky;
            flyer = Scenes.Child("FlyEnemy", sky).AddComponent<EnemyFlyFightingScript>();
            flyer.transform.position = new Vector3(0, 30, -40);
            flyer.PoliceCar = car;
            flyer.PlayerRobot = robot;
            flyer.target = car.transform;
            flyer.generalHealthbar = Scenes.Child("Health", flyer.gameObject).AddComponent<Image>();
            flyer.Robobullet = Shot(false);
            flyer.RobobulletSpawn = flyer.transform;
            flyer.speed = 40;

            GameObject turretBase = Scenes.Root("TurretBase");
            turretBase.AddComponent<health_script>()._type = health_script.types.police;
            turret = Scenes.Child("Turret", turretBase).AddComponent<turret_gun_>();
            turret.transform.position = new Vector3(0, 40, -20);
            turret.weaponObject = turret.spawnPoint = Scenes.Child("Barrel", turret.gameObject).transform;
            turret.target = car.transform;
            // The turret is marked in range from the start. It turns at 60 along a linear curve
            // and fires pooled shots that carry hitPlayer.
            turret.inRange = true;
            turret.speedCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
            turret.aimSpeed = 60;
            turret.bullet = Shot(true);
            turret.bullet.AddComponent<hitPlayer>();

            gun = Scenes.Root("EnemyGun").AddComponent<EnemyGunTarget>();
            gun.Car = gun.targetCar = car;
            gun.Robot = gun.targetRobo = robot;
            gun.transform.position = new Vector3(0, 40, 20);
        });

        // Above 40 in the car the sky package comes: the flyer climbs to its target's height, closes to 15 and fires.
        Host.Run(2.6f);
        Assert.True(sky.activeSelf);
        // After 2.6 s the flyer must be active and climbing from its start height of 30 toward the
        // car's height of 50.
        Assert.InRange(flyer.transform.position.y, 30.5f, 48.5f);
        Host.Run(5.5f);
        Assert.InRange(Vector3.Distance(flyer.transform.position, car.transform.position), 0f, 15f);
        Host.Run(1f);
        // Once within 15 of the car, the flyer has fired at least one bullet at speed 40 within a
        // second.
        Assert.NotEmpty(Shots(40));

        // The turret's barrel points at the car, height and all; its shots home on the player's "target".
        Assert.InRange(Vector3.Angle(turret.weaponObject.forward, car.transform.position - turret.weaponObject.position), 0f, 0.5f);
        Vector3 aim = car.transform.Find("target").position;
        // At least one turret shot must be within 2.1 of the car's target child.
        Assert.InRange(Object.FindObjectsOfType<hitPlayer>().Min(h => Vector3.Distance(h.transform.position, aim)), 0f, 2.1f);

        // The enemy gun looks at whichever player form is active.
        Assert.Equal(0f, Vector3.Angle(gun.transform.forward, car.transform.position - gun.transform.position), 1);
        car.SetActive(false);
        robot.SetActive(true);
        Host.Run(0.1f);
        // With the car off and the robot on at (30,40,20), the gun at (0,40,20) must look straight
        // along +x.
        Assert.Equal(0f, Vector3.Angle(gun.transform.forward, Vector3.right), 1);
        Assert.Empty(Host.Errors);
    }
}
