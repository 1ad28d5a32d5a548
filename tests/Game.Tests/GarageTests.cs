/*
 * Walks the garage hub and its three sets (the car choice, the paint shop and the vehicle shop) by
 * clicking through Host. It then checks values saved in playerPrefz and PlayerPrefs, the cash
 * shown and how the cars look. The first test chains the sets, so each starts from the coins and
 * choices the last one left. It ends by building a play-scene VehiclesManager and
 * custom_options_prefs to show that those saved choices are what a play scene displays. The other
 * tests cover too few coins and a weapon pick that must not carry over to another vehicle.
 */
using System.Collections.Generic;
using GameStart;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GarageTests
{
    // An object of the garage's hub by path, inactive ones included.
    static GameObject Get(string path) { return GameObject.Find("GarageMain").transform.Find(path).gameObject; }

    /// <summary>
    /// The result is asserted true where a click must land and false where the button must refuse
    /// it.
    /// </summary>
    static bool Click(string path) { return Host.Click(Get(path)); }

    /// <summary>
    /// Used for the vehicle shop's Select button, which is off for the selected vehicle and for the
    /// unbought Truck.
    /// </summary>
    static bool Interactable(string path) { return Get(path).GetComponent<Button>().interactable; }

    // The player comes into the garage and opens one of the hub's sets.
    static void OpenGarage(string set)
    {
        // Each call opens the garage anew and enters through the hub, so it also works after a set
        // has left for the main menu.
        Host.Open("garage");
        Host.Step();
        Assert.True(Click("Hub/" + set));
        Host.Step();
    }

    [Fact]
    public void GarageSavesCarTyrePaintVehicleColourAndWeaponThatThePlaySceneShows()
    {
        Scenes.Start();
        playerPrefz.once = false; // a fresh launch: only car 0 is unlocked
        playerPrefz.setCash(1200); // coins won in play
        OpenGarage("CarChoice");

        // Car choice: a car shown again stands where it first stood; car 1 is locked (the video button
        // instead of Next) and is not saved until unlocked.
        float shown = Get("CarChoice/Cars/Car0").transform.localPosition.y;
        Assert.True(Click("CarChoice/Canvas/Left"));
        Assert.True(Click("CarChoice/Canvas/Right"));
        Assert.Equal(shown, Get("CarChoice/Cars/Car0").transform.localPosition.y);
        Assert.True(Click("CarChoice/Canvas/Right"));
        Assert.True(Get("CarChoice/Cars/Car1").activeSelf);
        Assert.False(Get("CarChoice/Cars/Car0").activeSelf);
        Assert.False(Get("CarChoice/Canvas/Next").activeSelf);
        Assert.True(Get("CarChoice/Canvas/Video").activeSelf);
        Assert.Equal(0, playerPrefz.getCar());
        Assert.True(Click("CarChoice/Canvas/Video")); // the rewarded video unlocks it
        Assert.Equal(1, playerPrefz.getCar());
        Assert.False(Get("CarChoice/Canvas/Video").activeSelf);
        Assert.True(Click("CarChoice/Canvas/Next"));
        Assert.False(Get("CarChoice/Canvas/CarPanel").activeSelf);
        Assert.Equal(Color.blue, Get("CarChoice/Canvas/PaintPanel/Paint2").GetComponent<Image>().color);
        Assert.True(Click("CarChoice/Canvas/PaintPanel/Tyre2"));
        Assert.True(Click("CarChoice/Canvas/PaintPanel/Paint2"));
        Assert.Equal(2, playerPrefz.getRIM());
        Assert.Equal(2, playerPrefz.getPaintJob());
        Assert.True(Get("CarChoice/Cars/Car1/Wheels/Rim2").activeSelf);
        Assert.False(Get("CarChoice/Cars/Car1/Wheels/Rim0").activeSelf);
        Assert.Equal(Color.blue, Get("CarChoice/Cars/Car1/Body").GetComponent<Renderer>().sharedMaterials[0].color);
        Assert.True(Click("CarChoice/Canvas/Next"));
        Assert.True(Get("CarChoice/Canvas/LevelCanvas").activeSelf);

        // Paint shop: the coins won in play (not reset), box 2 (blue) for 5 coins, painted 5.5 s later
        // and kept though box 3 is clicked meanwhile; Back leaves for the main menu with the paint kept.
        OpenGarage("PaintShop");
        Assert.Equal("1200", Get("PaintShop/Canvas/Cash").GetComponent<Text>().text);
        Transform boxes = Get("PaintShop/Canvas/PaintPanel/Boxes").transform;
        // Box 3 is clicked after Apply. Cash drops from 1200 to 1195 for the one paint, and after
        // 6 s both body materials are box 2's blue.
        Assert.True(Host.Click(boxes.GetChild(2).gameObject));
        Assert.True(Click("PaintShop/Canvas/Apply"));
        Assert.True(Host.Click(boxes.GetChild(3).gameObject));
        Assert.Equal(1195, playerPrefz.getCash());
        Host.Run(6f);
        Material[] paintCar = Get("PaintShop/Car").GetComponent<Renderer>().sharedMaterials;
        Assert.Equal(Color.blue, paintCar[0].color);
        Assert.Equal(Color.blue, paintCar[1].color);
        Assert.Equal(2, playerPrefz.getIndexPaint(0));
        Assert.True(Click("PaintShop/Canvas/Back"));
        Host.Step();
        Assert.Equal("mainmenu", SceneManager.GetActiveScene().name);
        Assert.Equal(2, playerPrefz.getIndexPaint(0));

        // Vehicle shop, on the same coins: buy the Tank (it stays selected, the Jeep is deselected),
        // paint it red, buy and select the Rocket then the Gun.
        OpenGarage("Vehicles");
        Assert.Equal("1195", Get("Vehicles/Canvas/MainPanel/Cash").GetComponent<Text>().text);
        // The vehicles are Jeep 0, Tank 1 and Truck 2. Next moves to the Tank, whose purchase
        // costs 500 (1195 to 695) and saves it as selected vehicle 1, so its Select button is off.
        Assert.True(Click("Vehicles/Canvas/MainPanel/Next"));
        Assert.True(Click("Vehicles/Canvas/MainPanel/Purchase"));
        Assert.Equal(695, playerPrefz.getCash());
        Assert.Equal(1, PlayerPrefs.GetInt("Selected Vehicle"));
        Assert.False(Interactable("Vehicles/Canvas/MainPanel/Select"));
        // Previous wraps around: Tank 1, then Jeep 0 (Select on), then Truck 2 (Select off), then
        // back to Tank 1, which the ProductName check below confirms.
        Assert.True(Click("Vehicles/Canvas/MainPanel/Previous"));
        Assert.True(Interactable("Vehicles/Canvas/MainPanel/Select"));
        Assert.True(Click("Vehicles/Canvas/MainPanel/Previous"));
        Assert.Equal("Truck", Get("Vehicles/Canvas/MainPanel/ProductName").GetComponent<Text>().text);
        Assert.False(Interactable("Vehicles/Canvas/MainPanel/Select"));
        Assert.True(Click("Vehicles/Canvas/MainPanel/Previous"));

        var panels = Get("Vehicles/Canvas").GetComponent<garageMenuController>();
        // Only one panel animator holds init true at a time: Paint sets the paint panel's, Weapons
        // moves it to the weapon panel, and Main moves it to the main panel.
        Assert.True(Click("Vehicles/Canvas/Paint"));
        Assert.True(panels.paintPanel.GetBool("init"));
        // Colour1 paints the Tank red for 200 coins (695 to 495).
        Assert.True(Click("Vehicles/Canvas/PaintPanel/Colour1"));
        Assert.Equal(495, playerPrefz.getCash());
        Assert.Equal(Color.red, Get("Vehicles/Tank/Body").GetComponent<Renderer>().sharedMaterials[0].color);
        Assert.True(Click("Vehicles/Canvas/Weapons"));
        Assert.True(panels.weaponPanelAnim.GetBool("init"));
        Assert.False(panels.paintPanel.GetBool("init"));
        // The results of the buy and select clicks are not asserted. After each pass, the Tank's
        // saved last selected weapon must match the weapon just picked, and the four passes spend
        // 400 in all (495 to 95).
        foreach (string weapon in new[] { "1", "0", "1", "0" })
        {
            Assert.True(Click("Vehicles/Canvas/WeaponPanel/Weapon" + weapon));
            Click("Vehicles/Canvas/WeaponPanel/BuyWeapon");
            Click("Vehicles/Canvas/WeaponPanel/SelectWeapon");
            Assert.Equal(int.Parse(weapon), PlayerPrefs.GetInt("Tank/last selected weapon/"));
        }
        Assert.Equal(95, playerPrefz.getCash());
        Assert.True(Click("Vehicles/Canvas/Main"));
        Assert.True(panels.mainPanelAnim.GetBool("init"));
        Assert.False(panels.weaponPanelAnim.GetBool("init"));
        Assert.Equal("Tank", Get("Vehicles/Canvas/MainPanel/ProductName").GetComponent<Text>().text);

        // A play scene: VehiclesManager shows the Tank in red with its Gun; custom_options_prefs puts
        // on the player's car the saved rim and paint.
        VehiclesManager manager = null;
        GameObject car = null;
        // The manager gets the same three vehicles, each inactive, with inactive Gun and Rocket
        // weapons marked locked, and paintJobs in the order white, red, blue.
        Scenes.Build(() =>
        {
            manager = Scenes.Root("VehiclesManager").AddComponent<VehiclesManager>();
            manager.lastSelectedColor = "Selected Color";
            manager.paintJobs = new List<Color> { Color.white, Color.red, Color.blue };
            foreach (string name in new[] { "Jeep", "Tank", "Truck" })
            {
                GameObject vehicle = Scenes.Child(name, manager.gameObject, false);
                var mat = new Material(Shader.Find("Standard")) { name = name + "Paint" };
                Scenes.Child("Body", vehicle).AddComponent<MeshRenderer>().sharedMaterials = new[] { mat };
                manager.vehicles.Add(new VehiclesManager.vehicle
                {
                    name = name, mat = mat, vehicleObject = vehicle, vehicleBody = new List<Renderer>(),
                    weapons = new List<VehiclesManager.vehicle.weapon>
                    {
                        new VehiclesManager.vehicle.weapon { name = "Gun", state = "locked", weaponObject = Scenes.Child("Gun", vehicle, false) },
                        new VehiclesManager.vehicle.weapon { name = "Rocket", state = "locked", weaponObject = Scenes.Child("Rocket", vehicle, false) },
                    },
                });
            }
            car = Scenes.Root("PlayerCar");
            GameObject body = Scenes.Child("Body", car);
            body.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(Shader.Find("Standard")) };
            var paint = body.AddComponent<custom_options_prefs>();
            paint.select_type = custom_options_prefs.type.paintJob;
            paint.p_color = new[] { Color.white, Color.red, Color.blue };
            GameObject wheels = Scenes.Child("Wheels", car);
            wheels.AddComponent<custom_options_prefs>().select_type = custom_options_prefs.type.wheel;
            for (int r = 0; r < 5; r++) Scenes.Child("Rim" + r, wheels);
        });
        // After one step the saved choices decide what shows. Selected vehicle 1 turns on the
        // Tank, whose red is paintJobs[1], matching Colour1. Weapon 0 is the Gun. Rim 2 turns on
        // Rim2, and paint job 2 picks p_color[2], which is blue.
        Host.Step();
        Transform tank = manager.transform.Find("Tank");
        Assert.True(tank.gameObject.activeSelf);
        Assert.False(manager.transform.Find("Jeep").gameObject.activeSelf);
        Assert.Equal(Color.red, tank.Find("Body").GetComponent<Renderer>().sharedMaterials[0].color);
        Assert.True(tank.Find("Gun").gameObject.activeSelf);
        Assert.False(tank.Find("Rocket").gameObject.activeSelf);
        Assert.True(car.transform.Find("Wheels/Rim2").gameObject.activeSelf);
        Assert.False(car.transform.Find("Wheels/Rim0").gameObject.activeSelf);
        Assert.Equal(Color.blue, car.transform.Find("Body").GetComponent<Renderer>().sharedMaterials[0].color);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TooFewCoinsRefuseThePaintAndOfferAVideoForAVehicle()
    {
        Scenes.Start();
        // Four coins is one short of the 5 the paint shop charged in the first test, and far below
        // the Tank's 500.
        playerPrefz.setCash(4);
        OpenGarage("PaintShop"); // the hub opens one set only
        Assert.False(Get("Hub").activeSelf);
        Assert.False(Get("Vehicles").activeSelf);

        Assert.False(Click("PaintShop/Canvas/Apply"));
        // Spray0 not playing shows that the refused Apply started no painting.
        Assert.False(Get("PaintShop/PaintParticles/Spray0").GetComponent<ParticleSystem>().isPlaying);

        OpenGarage("Vehicles");
        Assert.True(Click("Vehicles/Canvas/MainPanel/Next"));
        Assert.True(Click("Vehicles/Canvas/MainPanel/Purchase"));
        // Purchasing without enough coins opens the video offer instead, leaving cash at 4 and the
        // Jeep (0) selected.
        Assert.True(Get("Vehicles/Canvas/WatchVideoPanel").activeSelf);
        Assert.Equal(4, playerPrefz.getCash());
        Assert.Equal(0, PlayerPrefs.GetInt("Selected Vehicle"));
        // Colour1 still takes the click, but the unbought Tank stays white.
        Assert.True(Click("Vehicles/Canvas/PaintPanel/Colour1"));
        Assert.Equal(Color.white, Get("Vehicles/Tank/Body").GetComponent<Renderer>().sharedMaterials[0].color);

        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AWeaponPickedOnOneVehicleIsNotBoughtForTheNext()
    {
        Scenes.Start();
        playerPrefz.setCash(1000);
        OpenGarage("Vehicles");
        Assert.True(Click("Vehicles/Canvas/Weapons"));
        Assert.True(Click("Vehicles/Canvas/WeaponPanel/Weapon1")); // the Jeep's Rocket, not bought
        Assert.True(Click("Vehicles/Canvas/Main"));
        Assert.True(Click("Vehicles/Canvas/MainPanel/Next"));
        Assert.True(Click("Vehicles/Canvas/MainPanel/Purchase"));
        Assert.True(Click("Vehicles/Canvas/Weapons"));
        // The Tank purchase leaves 500, and BuyWeapon on the Tank then spends nothing, since the
        // Rocket was picked on the Jeep.
        Click("Vehicles/Canvas/WeaponPanel/BuyWeapon");
        Assert.Equal(500, playerPrefz.getCash());
        Assert.Empty(Host.Errors);
    }
}
