/*
 * Drives the level-1 chase scenes through simulated time and checks three things: the race of
 * rival cars to the robbery, how a convoy starts up, and the police pursuit. LevelOne builds the
 * shared race layout inside a Scenes.Build callback. It hands back the hero car as its return
 * value and the game controller through its out parameter. Each test calls Scenes.Start and
 * playerPrefz.setCurrentLevel(1), builds its scene, then advances time with Host.Run or Host.Step
 * and asserts on positions, panels and text. Child 1 of allPanels is read as the fail panel and
 * child 2 as the win panel, and every test ends by requiring Host.Errors to be empty.
 */
using GameStart;
using UnityEngine;
using Xunit;

public class ChaseTests
{
    // Level 1: four rivals from paths b1-b4 on to b5, whose end is by the robbery; the hero's car far off.
    static GameObject LevelOne(hoMove[] cars, out GamePlayController game)
    {
        game = SwimTests.GameController();
        GameObject paths = Scenes.Root("Paths");
        // Path bp gets a single point at z = 20p, so b1 ends at z = 20 and b5 at z = 100, the same
        // z as the robbery.
        for (int p = 1; p <= 5; p++)
        {
            GameObject path = Scenes.Child("b" + p, paths);
            path.AddComponent<PathManager>();
            Scenes.Child("point", path).transform.position = new Vector3(0, 0, 20 * p);
        }
        var traffic = Scenes.Root("Traffic").AddComponent<enemyCarCount>();
        traffic.paths = new PathManager[4];
        for (int i = 0; i < 4; i++)
        {
            // Car i gets the i-th child of Paths, so cars 0 to 3 start on b1 to b4; only the fifth
            // child, b5, is left for them to move on to.
            traffic.paths[i] = paths.transform.GetChild(i).GetComponent<PathManager>();
            GameObject car = Scenes.Child("car" + i, traffic.gameObject, false);
            // Each car starts at z = 20i at speed 10. After 1.1 s the first test expects it near z
            // = 20i + 11. Car 3 starts at 60 and covers the 40 to b5's end in 4 s.
            car.transform.position = new Vector3(0, 0, 20 * i);
            cars[i] = car.AddComponent<hoMove>();
            cars[i].speed = 10;
            Scenes.Child("body", car, false);
        }
        GameObject robbery = Scenes.Root("Robbery");
        // The robbery trigger sits 5 to the side of b5's end point (0,0,100), so the cars stop
        // short of it on x, and a hero placed at (5,0,100) lands inside it.
        robbery.transform.position = new Vector3(5, 0, 100);
        robbery.AddComponent<BoxCollider>().isTrigger = true;
        robbery.AddComponent<robbery_l1>();
        GameObject hero = Scenes.Root("HeroCar");
        (hero.tag, hero.transform.position) = ("Player", new Vector3(-50, 0, 0));
        hero.AddComponent<BoxCollider>();
        // A kinematic rigidbody lets the trigger register the hero while the tests move it by
        // setting its position directly; Unity needs a rigidbody on one side for trigger contacts.
        hero.AddComponent<Rigidbody>().isKinematic = true;
        return hero;
    }

    [Fact]
    public void LevelOneCarsRunPathsB1ToB5PauseBehindObstaclesAndRightAfterACrash()
    {
        Scenes.Start();
        playerPrefz.setCurrentLevel(1);
        var cars = new hoMove[4];
        GameObject wall = null, crashCar = null, hero = null;
        GamePlayController game = null;
        Scenes.Build(() =>
        {
            hero = LevelOne(cars, out game);
            // Only car 0 gets vehicle_i, so its stop behind the wall is the only obstacle pause
            // the test checks.
            cars[0].gameObject.AddComponent<vehicle_i>().ho = cars[0];
            wall = Scenes.Root("Wall");
            // With a default unit box, the wall stands at z = 30, past b1's end at 20, so car 0
            // meets it while already on b2.
            wall.transform.position = new Vector3(0, 0, 30);
            wall.AddComponent<BoxCollider>();

            crashCar = Scenes.Root("CrashCar");
            // The crash car is tilted 30° about z and moves at 5 toward the barrier at z = 2. Two
            // unit boxes leave a gap of 1, so contact comes at about 0.2 s.
            crashCar.transform.SetPositionAndRotation(new Vector3(50, 0, 0), Quaternion.Euler(0, 0, -30));
            crashCar.AddComponent<BoxCollider>();
            crashCar.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 5);
            crashCar.AddComponent<detect_collision_car>();
            GameObject barrier = Scenes.Root("Barrier");
            barrier.transform.position = new Vector3(50, 0, 2);
            barrier.AddComponent<BoxCollider>();
        });

        // 1.1 s at speed 10 puts each car 11 past its start, inside the asserted 20i + 10 to 20i +
        // 12 window.
        Host.Run(1.1f);
        for (int i = 0; i < 4; i++)
        {
            Assert.True(cars[i].transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal("b" + (i + 1), cars[i].path.name);
            Assert.InRange(cars[i].transform.position.z, 20 * i + 10, 20 * i + 12);
        }
        // It hit the barrier at 0.2 s and is still tilted.
        Assert.InRange(Quaternion.Angle(crashCar.transform.rotation, Quaternion.identity), 29f, 31f);

        // A second after the crash it is righted; the wall ahead holds car 0 on b2 until it goes.
        Host.Run(2f);
        Assert.True(Quaternion.Angle(crashCar.transform.rotation, Quaternion.identity) < 1f);
        // Righted, it is let go: a turn then holds.
        crashCar.transform.rotation = Quaternion.Euler(0, 90, 0);
        Host.Step();
        Assert.Equal(90f, crashCar.transform.eulerAngles.y, 2);
        // Car 0 is read between z = 21 and 27, past b1's end and in front of the wall, then must
        // not move for a full second.
        float held = cars[0].transform.position.z;
        Assert.Equal("b2", cars[0].path.name);
        Assert.InRange(held, 21f, 27f);
        Host.Run(1f);
        Assert.Equal(held, cars[0].transform.position.z);
        wall.SetActive(false);
        Host.Run(1f);
        // Once the wall is gone, one second at speed 10 must carry car 0 more than 5 past where it
        // was held.
        Assert.True(cars[0].transform.position.z > held + 5);

        // Car 3 reached b5's end at 4 s, so the level fails 3.5 s on; the hero coming after never wins.
        hero.transform.position = new Vector3(5, 0, 100);
        // Time so far is 1.1 + 2 + one step + 1 + 1, a little over 5.1 s, so 2.5 s more passes the
        // 7.5 s at which the fail is due.
        Host.Run(2.5f);
        Assert.True(game.allPanels.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal("Others Reached before You!", game.failText.text);
        Time.timeScale = 1; // the fail froze time; running it again would let a late win show
        // Nine more seconds is enough for every car, held or not, to end exactly on b5's end
        // point, while the win panel stays off.
        Host.Run(9f);
        foreach (hoMove car in cars)
        {
            Assert.Equal("b5", car.path.name);
            Assert.Equal(new Vector3(0, 0, 100), car.transform.position);
        }
        Assert.False(game.allPanels.transform.GetChild(2).gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AHeroAtTheRobberyBeforeTheRivalsWinsAndTheirArrivalFailsNothing()
    {
        Scenes.Start();
        playerPrefz.setCurrentLevel(1);
        GameObject hero = null;
        GamePlayController game = null;
        // The array only satisfies LevelOne's parameter; this test reads no car.
        Scenes.Build(() => hero = LevelOne(new hoMove[4], out game));
        Host.Run(1f);
        // The hero reaches the robbery at 1 s, three seconds before car 3 gets to b5's end.
        hero.transform.position = new Vector3(5, 0, 100);
        Host.Run(3.6f);
        // Car 3 reached b5's end at 4 s, after the hero; with time running again no fail follows.
        Assert.True(game.allPanels.transform.GetChild(2).gameObject.activeSelf);
        Time.timeScale = 1;
        // This carries time to about 8.6 s, beyond the 7.5 s at which the first test saw the fail
        // panel appear.
        Host.Run(4f);
        Assert.False(game.allPanels.transform.GetChild(1).gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void SetGroupStartsTheLevelsConvoyCarByCarAndSpeedsUpTheLivingOnce()
    {
        Scenes.Start();
        playerPrefz.setCurrentLevel(1);
        var cars = new hoMove[3];
        GameObject otherLevel = null;
        Scenes.Build(() =>
        {
            var path = Scenes.Root("Road").AddComponent<PathManager>();
            // The road's single point is 1000 away, far enough that no car finishes it during the
            // test.
            Scenes.Child("point", path.gameObject).transform.position = new Vector3(0, 0, 1000);
            GameObject sets = Scenes.Root("SETS");
            sets.AddComponent<setGroup>();
            // level1 holds the convoy; level2 is a sibling group that is expected to be switched
            // off for level 1.
            GameObject group = Scenes.Child("level1", sets);
            otherLevel = Scenes.Child("level2", sets);
            for (int i = 0; i < 3; i++)
            {
                GameObject car = Scenes.Child("car" + i, group);
                cars[i] = car.AddComponent<hoMove>();
                cars[i].path = path;
                GameObject body = Scenes.Child("body", car);
                body.AddComponent<Rigidbody>().isKinematic = true;
                body.AddComponent<health_script>();
            }
        });

        // After the first step only the current level's group stays active, and only car 0's body
        // has been released from kinematic.
        Host.Step();
        Assert.False(otherLevel.activeSelf);
        Assert.False(cars[0].GetComponentInChildren<Rigidbody>().isKinematic);
        Assert.True(cars[1].GetComponentInChildren<Rigidbody>().isKinematic);
        // About a second later car 1 is released and moving, while car 2 is still at its start.
        Host.Run(1.1f);
        Assert.False(cars[1].GetComponentInChildren<Rigidbody>().isKinematic);
        Assert.True(cars[1].transform.position.z > 0);
        Assert.Equal(0f, cars[2].transform.position.z);
        Host.Run(1f);
        Assert.True(cars[2].transform.position.z > 0);

        // A car's death speeds up the rest of the convoy, once.
        cars[1].GetComponentInChildren<health_script>().isDead = true;
        var group = GameObject.Find("SETS").GetComponent<setGroup>();
        group.changeAllSpeeds();
        group.changeAllSpeeds();
        Assert.Equal(new[] { 13.5f, 5f, 13.5f }, System.Array.ConvertAll(cars, c => c.speed));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PoliceStarsRiseAndClearWithTheDistanceAndOutrunningThemWinsOnceTheObjectiveIsDone()
    {
        Scenes.Start();
        playerPrefz.setCurrentLevel(1);
        chaseManager chase = null;
        GamePlayController game = null;
        GameObject police = null;
        Scenes.Build(() =>
        {
            game = SwimTests.GameController();
            // The hero carries a player_controller tied to the game controller and to empty child
            // objects for its gun models, buttons, cross-hair and trail, plus a chaseManager that
            // watches the single police object.
            Scenes.MainCamera().gameObject.AddComponent<ThirdPersonOrbitCamBasic>();
            GameObject hero = Scenes.Root("Hero");
            hero.tag = "Player";
            hero.AddComponent<CharacterController>();
            var controller = hero.AddComponent<player_controller>();
            controller.mainScript = game;
            GameObject model = Scenes.Child("model", hero);
            model.AddComponent<Animator>();
            model.AddComponent<GenericIks>();
            controller.laserGun.gunInHand = Scenes.Child("gunInHand", model);
            controller.laserGun.gunInBack = Scenes.Child("gunInBack", model);
            controller.shoot_Button = Scenes.Child("shoot", hero);
            controller.cross_Hair = Scenes.Child("crossHair", hero);
            controller.TRAIL = Scenes.Child("trail", hero);
            chase = hero.AddComponent<chaseManager>();
            chase.PROTAGONIST = hero;
            police = Scenes.Root("Police");
            chase.POLICEMEN = new[] { police };
            chase.police_star = Scenes.Child("policeStar", hero);
            chase.army_star = Scenes.Child("armyStar", hero);
        });

        // Before level_init_ALL runs, the police object and the police star are both hidden.
        Host.Step();
        Assert.False(police.activeSelf);
        Assert.False(chase.police_star.activeSelf);

        // The pickup starts the chase; police at 50 neither catch up nor are lost.
        police.transform.position = new Vector3(0, 0, 50);
        // level_init_ALL stands for the pickup. Police at 50, and then at 80 without ever having
        // come close, keep the chase and its star alive.
        chase.level_init_ALL();
        Host.Run(0.5f);
        Assert.True(police.activeSelf);
        Assert.True(chase.police_star.activeSelf);
        police.transform.position = new Vector3(0, 0, 80);
        Host.Run(0.5f);
        Assert.True(chase.police_star.activeSelf);

        // Close, then far: evaded, but with the objective undone there is no win.
        police.transform.position = new Vector3(0, 0, 10);
        Host.Run(0.5f);
        police.transform.position = new Vector3(0, 0, 80);
        Host.Run(0.5f);
        Assert.False(chase.police_star.activeSelf);
        Assert.False(police.activeSelf);
        Assert.False(game.allPanels.transform.GetChild(2).gameObject.activeSelf);

        chase.level_init_ALL();
        // The chase is started again with the objective marked done, and this time evading ends in
        // the win panel and a cash total of 200.
        statics_.objective_complete = true;
        Host.Run(0.5f);
        Assert.False(chase.police_star.activeSelf);
        Assert.True(game.allPanels.transform.GetChild(2).gameObject.activeSelf);
        Assert.Equal(200, playerPrefz.getCash());
        Assert.Empty(Host.Errors);
    }
}
