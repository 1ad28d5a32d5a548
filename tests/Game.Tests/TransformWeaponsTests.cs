/*
 * Tests how a player switches between a driving form and a fighting form, and the weapons each
 * form uses. Each test calls Scenes.Start, sets static game state, and builds small scene objects
 * inside Scenes.Build. It then steps time with Host and asserts on positions, active flags,
 * animator states and pooled projectiles, ending with Host.Errors empty. Shared helpers build the
 * pooled bullet and rocket launcher, simulate a one-step press, and read a private flag by
 * reflection.
 */
using System.Linq;
using GameStart;
using UnityEngine;
using Xunit;

// Car/robot transformation and weapons, built as the Game_Play scene holds them.
public class TransformWeaponsTests
{
    /// <summary>
    /// Registers a "Bullet" prefab with a Rigidbody, a 0.1-radius sphere collider and bullet_off.
    /// The pool uses it as its bullet, and BallLauncher takes its Rigidbody as the ball.
    /// </summary>
    static GameObject Bullet()
    {
        GameObject bullet = Host.Prefab("Bullet");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<SphereCollider>().radius = 0.1f;
        bullet.AddComponent<bullet_off>();
        return bullet;
    }

    /// <summary>
    /// Puts the pool manager on a root named PoolManager with one entry holding a five-slot size1
    /// array. Tests count the filled slots of that array to learn how many pooled objects were
    /// fired.
    /// </summary>
    internal static torvonoPoolManager Pool()
    {
        var pool = Scenes.Root("PoolManager").AddComponent<torvonoPoolManager>();
        pool.bullet1 = Bullet();
        pool.arrayAll = new[] { new torvonoPoolManager.bullets { bulletPrefab = pool.bullet1, size1 = new GameObject[5] } };
        return pool;
    }

    // Down for one frame with one fixed step, so FixedUpdate sees the press.
    static void Press(System.Action<bool> control)
    {
        control(true);
        // Releasing right after the step keeps a press from staying held into later Run calls.
        Host.Step(0.02f);
        control(false);
    }

    /// <summary>
    /// Wraps Host.SetButton, so on-screen buttons such as b1 to b4 get the same one-step press as
    /// keys.
    /// </summary>
    static void Press(string button) { Press(down => Host.SetButton(button, down)); }

    // A robot's rocket launcher: a pooled rocket every 0.5 s at 40.
    internal static void Rockets(GameObject robot)
    {
        // The spawn point is the launcher's own transform, so rockets start at the Rockets child
        // of the robot.
        var rocket = Scenes.Child("Rockets", robot).AddComponent<rocket_>();
        rocket.spawnPoint = rocket.transform;
        rocket.time1 = 0.5f;
        rocket.speed = 40;
    }

    // projectRocket sent twice within timeAfterOneRocket (1 s), as the rocket animation's event does:
    // one launch, rockets at 0.5 s and 1 s at their speed, and once oneRocketFalse has run a rocket is allowed again.
    internal static void FireRockets(Component robot)
    {
        robot.SendMessage("projectRocket");
        Host.Run(0.3f);
        robot.SendMessage("projectRocket");
        Host.Run(1f);
        // The r && guard skips empty slots. Only rockets moving at 40, the speed set in Rockets,
        // are counted.
        Assert.Equal(2, Object.FindObjectOfType<torvonoPoolManager>().arrayAll[0].size1.Count(r => r && Mathf.Approximately(r.GetComponent<Rigidbody>().velocity.magnitude, 40)));
        // By now 1.3 s have passed since the first message, so the oneRocket flag read by
        // RocketHeld must have cleared.
        Assert.False(RocketHeld(robot));
        robot.SendMessage("projectRocket");
        Assert.True(RocketHeld(robot));
        Assert.Empty(Host.Errors);
    }

    static bool RocketHeld(Component robot)
    {
        // Reads the non-public instance field oneRocket by reflection. If the field is absent,
        // GetField returns null and the GetValue call throws.
        return (bool)robot.GetType().GetField("oneRocket", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(robot);
    }

    [Fact]
    public void CarTurnsRobotThatTargetsShootsPunchesAndKicksThenTurnsBackToCar()
    {
        // The builder's Positions/Mode1/Level1 hierarchy and its single set line up with level 1,
        // mode 1 and form index 0. The car is expected to spawn at Level1's position.
        Scenes.Start();
        playerPrefz.setCurrentLevel(1);
        statics_.LEVELS_MODE = 1;
        statics_.CURRENT_ROBOT_CAR = 0;
        pro_gameplay_selection sel = null;
        GamePlayUIController ui = null;
        GameObject car = null, anim = null, robot = null, enemy = null;
        Scenes.Build(() =>
        {
            // The level's GameController, which counts an enemy's death.
            HeroTests.GameController();
            ui = Scenes.Root("GamePlayUIController").AddComponent<GamePlayUIController>();
            // Index order is robot, car, parachute, and only the car controls start active. Later
            // assertions compare activeSelf in this same order.
            ui.controls = new[] { Scenes.Child("RobotControls", ui.gameObject, false), Scenes.Child("CarControls", ui.gameObject), Scenes.Child("ParachuteControls", ui.gameObject, false) };
            Pool();
            GameObject player = Scenes.Root("PlayerSelection");
            sel = player.AddComponent<pro_gameplay_selection>();
            sel.MCC = Scenes.Root("MiniMap").AddComponent<MapCanvasController>();
            sel.cameraG_car = Scenes.Child("CarCamera", player);
            sel.cameraG_car.AddComponent<RCC_Camera>();
            sel.cameraG_anim = Scenes.Child("AnimCamera", player, false);
            sel.cameraG_anim.AddComponent<VehicleCamera>();
            sel.cameraG_robot = Scenes.Child("RobotCamera", player, false);
            sel.cameraG_robot.AddComponent<ThirdPersonOrbitCamBasic>();
            GameObject level = Scenes.Child("Level1", Scenes.Child("Mode1", Scenes.Child("Positions", player)));
            level.transform.position = new Vector3(10, 0, 20);
            // POSITIONS_ is Level1's grandparent, the Positions object.
            sel.POSITIONS_ = level.transform.parent.parent;
            GameObject set = Scenes.Child("Set", player);
            sel.sets = new[] { set };
            car = Scenes.Child("Car", set);
            car.AddComponent<RCC_CarControllerV3>();
            car.AddComponent<Rigidbody>();
            // Active in the scene: init1 finds its Animator only on an active object.
            anim = Scenes.Child("TransformAnim", set);
            Scenes.Child("Model", anim).AddComponent<Animator>();
            // The robot stays inactive until the transformation finishes.
            robot = Scenes.Child("Robot", set, false);
            // After the switch, T_TRIG becomes statics_.protaganistTarget, as the assertion after
            // the transformation checks.
            Scenes.Child("T_TRIG", robot);
            Scenes.Child("Model", robot).AddComponent<Animator>();
            robot.AddComponent<LineRenderer>();
            robot.AddComponent<MoveBehaviour>();
            var behaviour = robot.AddComponent<robotBehaviour>();
            // 1 << 9 is a mask with only layer 9 set, the layer each enemy is given below.
            behaviour.abc = 1 << 9;
            behaviour.crossHair = Scenes.Child("CrossHair", player, false);
            var gun = Scenes.Child("Gun", robot).AddComponent<gunner_>();
            gun.spawnPoint = gun.transform;
            gun.transform.localPosition = Vector3.up;
            gun.time1 = 0.2f;
            gun.speed = 20;
            Rockets(robot);
            // Enemies are built at z 60 and then z 30, so enemy ends as the one at z 30. That is
            // 10 from the level position at z 20, and it is the one expected to be targeted.
            foreach (float z in new[] { 60f, 30f })
            {
                enemy = Scenes.Root("Enemy");
                enemy.layer = 9;
                enemy.AddComponent<BoxCollider>();
                enemy.AddComponent<Rigidbody>();
                enemy.AddComponent<health_script>()._type = health_script.types.police;
                enemy.transform.position = new Vector3(10, 1, z);
            }
        });
        // One fixed step lets the selection place the car at Level1 and make it the protagonist
        // target.
        Host.Step(0.02f);
        Assert.Equal(new Vector3(10, 0, 20), car.transform.position);
        Assert.Same(car.transform, statics_.protaganistTarget);

        // b4 starts the switch: the transform animation enters "forward", car control stops and
        // every control panel hides.
        Press("b4");
        Assert.True(anim.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("forward"));
        Assert.False(car.GetComponent<RCC_CarControllerV3>().canControl);
        Assert.All(ui.controls, c => Assert.False(c.activeSelf));
        // After 2.1 s the robot has taken over at the car's position, with the robot camera,
        // minimap and robot controls active.
        Host.Run(2.1f);
        Assert.True(robot.activeSelf);
        Assert.Equal(new Vector3(10, 0, 20), robot.transform.position);
        Assert.True(sel.cameraG_robot.activeSelf);
        Assert.Same(robot.transform, sel.MCC.playerTransform);
        Assert.Equal(new[] { true, false, false }, ui.controls.Select(c => c.activeSelf));
        Assert.Same(robot.transform.Find("T_TRIG"), statics_.protaganistTarget);

        // b1 fires at the enemy in range (10 away), not the one out of range; the bullet flies at its speed.
        Host.SetButton("b1", true);
        // With the gun's time1 of 0.2 s, 0.4 s of holding b1 leaves at least one bullet_off in the
        // scene.
        Host.Run(0.4f);
        Assert.Same(enemy.transform, robot.GetComponent<robotBehaviour>().currentTarget);
        GameObject shot = Object.FindObjectsOfType<bullet_off>().Select(b => b.gameObject).First();
        Vector3 from = shot.transform.position;
        Host.Run(0.1f);
        // At speed 20, 0.1 s moves the bullet 2 units, checked to two decimal places. Its z grows
        // toward the target at z 30.
        Assert.Equal(2f, (shot.transform.position - from).magnitude, 2);
        Assert.True(shot.transform.position.z > from.z);
        Host.SetButton("b1", false);
        FireRockets(robot.GetComponent<robotBehaviour>());

        // b2 and an immediate b3 both leave a punch state. After 1.2 s more, b3 enters a kick
        // state.
        Press("b2");
        Assert.StartsWith("punch", CurrentState(robot));
        Press("b3");
        Assert.StartsWith("punch", CurrentState(robot));
        Host.Run(1.2f);
        Press("b3");
        Assert.StartsWith("kick", CurrentState(robot));

        // Once the enemy in range is dead, the robot no longer targets it.
        enemy.GetComponent<health_script>().DECREASE_PROCEDURE(1);
        Host.Run(0.1f);
        Assert.Null(robot.GetComponent<robotBehaviour>().currentTarget);
        // The 2 s wait lets the robot settle before it turns back.
        Host.Run(2f);

        // Moving the robot to (0, 0, 5) shows the car returning at the robot's spot, one unit
        // higher at (0, 1, 5).
        robot.transform.position = new Vector3(0, 0, 5);
        Press("b4");
        Host.Run(2.1f);
        Assert.Equal(new Vector3(0, 1, 5), car.transform.position);
        Assert.True(car.GetComponent<RCC_CarControllerV3>().canControl);
        Assert.True(sel.cameraG_car.activeSelf);
        Assert.Same(car.transform, sel.MCC.playerTransform);
        Assert.Equal(new[] { false, true, false }, ui.controls.Select(c => c.activeSelf));
        Assert.Same(car.transform, statics_.protaganistTarget);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FKeySwapsFormsRocketsFireUntilStoppedZFiresProjectilesGunShowsAndBallFliesToTarget()
    {
        Scenes.Start();
        // With gun 1 chosen, only Guns child 1 is expected active after the first step.
        playerPrefz.setGun(1);
        tranformationController tc = null;
        rocket_ rocket = null;
        BallLauncher launcher = null;
        GameObject guns = null;
        Scenes.Build(() =>
        {
            Pool();
            Scenes.Root("MiniMap").AddComponent<MapCanvasController>();
            Scenes.Root("Camera").AddComponent<ThirdPersonOrbitCamBasic>();
            GameObject hero = Scenes.Root("Transformer");
            tc = hero.AddComponent<tranformationController>();
            tc.vehicleObject = Scenes.Child("Vehicle", hero);
            tc.vehicleObject.transform.position = new Vector3(3, 0, 4);
            tc.playerObject = Scenes.Child("Man", hero, false);
            tc.transformationAnim = Scenes.Child("TransformAnim", hero, false).AddComponent<Animator>();
            tc.vehicleControls = Scenes.Child("VehicleControls", hero);
            tc.playerControls = Scenes.Child("ManControls", hero, false);
            var weapon = tc.vehicleObject.AddComponent<weaponController>();
            weapon.spawnPoint = tc.vehicleObject.transform;
            // Firing interval is maxDelay / reloadSpeed = 1 / 2 = 0.5 s, and each projectile
            // leaves at velocity 10.
            weapon.maxDelay = 1;
            weapon.reloadSpeed = 2;
            weapon.velocity = 10;
            weapon.projectile = Host.Prefab("Projectile");
            weapon.projectile.AddComponent<Rigidbody>();
            rocket = Scenes.Child("Rockets", hero).AddComponent<rocket_>();
            rocket.spawnPoint = rocket.transform;
            rocket.time1 = 0.5f;
            rocket.speed = 30;
            guns = Scenes.Root("Guns");
            guns.AddComponent<gunPro>();
            for (int i = 0; i < 3; i++) Scenes.Child("Gun" + i, guns, false);
            launcher = Scenes.Root("BallLauncher").AddComponent<BallLauncher>();
            // Two balls are allowed. started is already set, so shoot can be called directly later
            // on.
            launcher.ball = Bullet().GetComponent<Rigidbody>();
            launcher.numberOfObjects = 2;
            launcher.started = true;
            launcher.target = Scenes.Root("Target").transform;
            launcher.target.position = new Vector3(0, 0, 20);
        });
        Host.Step(0.02f);
        Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => guns.transform.GetChild(i).gameObject.activeSelf));

        // F hides the vehicle and plays TransformToMan. After 3.1 s the man appears at the
        // vehicle's position (3, 0, 4) with the camera and minimap following him.
        Press(down => Host.SetKey(KeyCode.F, down));
        Assert.False(tc.vehicleObject.activeSelf);
        Assert.True(tc.transformationAnim.GetCurrentAnimatorStateInfo(0).IsName("TransformToMan"));
        Host.Run(3.1f);
        Assert.True(tc.playerObject.activeSelf);
        Assert.Equal(new Vector3(3, 0, 4), tc.playerObject.transform.position);
        Assert.True(tc.playerControls.activeSelf);
        Assert.Same(tc.playerObject.transform, ThirdPersonOrbitCamBasic.instance.player);
        Assert.Same(tc.playerObject.transform, MapCanvasController.instance.playerTransform);

        // rocket_ fires a pooled bullet every time1 (0.5 s) at its speed until stopShooting.
        rocket.Shoot();
        // Three filled pool slots are expected after 1.6 s, each at speed 30. After stopShooting,
        // another second adds none.
        Host.Run(1.6f);
        GameObject[] rockets = Object.FindObjectOfType<torvonoPoolManager>().arrayAll[0].size1;
        Assert.Equal(3, rockets.Count(r => r));
        Assert.Equal(30f, rockets[0].GetComponent<Rigidbody>().velocity.magnitude, 3);
        rocket.stopShooting();
        Host.Run(1f);
        Assert.Equal(3, rockets.Count(r => r));

        // Back in the vehicle, Z held fires every maxDelay / reloadSpeed (0.5 s); each projectile is gone after 5 s.
        Press(down => Host.SetKey(KeyCode.F, down));
        Host.Run(3.1f);
        // Holding Z for 1.1 s is expected to give three projectiles moving at 10 along +z, and
        // none remain 5 s later.
        Host.SetKey(KeyCode.Z, true);
        Host.Run(1.1f);
        Host.SetKey(KeyCode.Z, false);
        Rigidbody[] projectiles = Object.FindObjectsOfType<Rigidbody>().Where(r => r.name == "Projectile(Clone)").ToArray();
        Assert.Equal(3, projectiles.Length);
        Assert.Equal(10f, projectiles[0].velocity.z, 3);
        Host.Run(5f);
        Assert.Null(GameObject.Find("Projectile(Clone)"));

        // The ball leaves toward its target: level target 20 ahead, h 25 and gravity -18 give 20 / 3.33 s ahead and 30 up.
        launcher.shoot();
        // Worked numbers with launcher at origin: v.y = √(2·18·25) = 30. Rising to 25 takes 30/18
        // ≈ 1.67 s and falling back takes √(2·25/18) ≈ 1.67 s, about 3.33 s in all, so v.z =
        // 20/3.33 = 6.
        Vector3 v = launcher.ball.velocity;
        Assert.Equal(0f, v.x, 3);
        Assert.Equal(6f, v.z, 2);
        Assert.Equal(30f, v.y, 3);
        Assert.Empty(Host.Errors);
    }

    static string CurrentState(GameObject robot)
    {
        AnimatorStateInfo s = robot.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0);
        // Returns the first of the four names that layer 0's current state matches, or "" if none.
        // The StartsWith checks therefore accept punch1 or punch2, and kick1 or kick2.
        return new[] { "punch1", "punch2", "kick1", "kick2" }.FirstOrDefault(s.IsName) ?? "";
    }
}
