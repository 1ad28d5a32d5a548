/*
 * Three tests drive the game's ad code through the test host: a rewarded video in the garage, a
 * shop video followed by a second rewarded video that revives a lost level, and main-menu banners.
 * Each test starts with Scenes.Start and sets up through player prefs, opened scenes or objects
 * built inside Scenes.Build. Time is moved on with Host.Step or Host.Run, and input comes through
 * Host.Click or keys. Results are read from the Appodeal client, player prefs, UI text, active
 * flags and the active scene, and each test ends by requiring Host.Errors to be empty.
 */
using System.Collections.Generic;
using AppodealAds.Unity.Android;
using AppodealAds.Unity.Api;
using GameStart;
using StartApp;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AdsTests
{
    [Fact]
    public void AdsShowThroughAppodealAndOneRewardedVideoPaysOnceInTheGarage()
    {
        Scenes.Start();
        // Cash starts at 500, so the 1500 checked after the video shows that one rewarded video
        // paid exactly 1000.
        playerPrefz.setCash(500);
        garageMenuController menu = null;
        GameObject uiPanel = null;
        // The garage is built by hand: the ad objects, a UI Panel root that must still be active
        // after two interstitials, and a garage whose WatchVideo button calls menu.watchVideo.
        Scenes.Build(() =>
        {
            Scenes.Ads();
            uiPanel = Scenes.Root("UI Panel");
            GameObject garage = Scenes.Root("Garage");
            menu = garage.AddComponent<garageMenuController>();
            menu.watchVideoPanel = Scenes.Child("WatchVideoPanel", garage);
            Scenes.Button("WatchVideo", menu.watchVideoPanel, menu.watchVideo);
            var selection = garage.AddComponent<VehicleSelection>();
            // The cash text is given the same prefs key that setCash wrote, which is why its text
            // can be checked against getCash.
            selection.cashString = playerPrefz.CASH;
            selection.cashText = Scenes.Child("Cash", garage).AddComponent<Text>();
            selection.productName = Scenes.Child("Name", garage).AddComponent<Text>();
            selection.productCost = Scenes.Child("Cost", garage).AddComponent<Text>();
            selection.purchaseButton = Scenes.Button("Purchase", garage, selection.purchase);
            selection.selectButton = Scenes.Button("Select", garage, selection.selectVehicle);
            selection.paintJobs = new List<Color> { Color.red };
            // There is one vehicle, already purchased, with an inactive object, no body renderers,
            // no weapons and a single paint colour.
            selection.vehicles = new List<VehicleSelection.vehicle> { new VehicleSelection.vehicle {
                name = "car", purchased = true, vehicleObject = Scenes.Child("car", garage, false),
                mat = new Material((Shader)null), vehicleBody = new List<Renderer>(),
                weapons = new List<VehicleSelection.vehicle.weapon>() } };
        });
        adsController ads = adsController.instance;
        Host.Step();

        // Initialised through the factory's client, with the banner hidden by the garage.
        var client = Assert.IsType<AndroidAppodealClient>(Appodeal.client);
        Assert.False(client.locationPermissionCheck);
        Assert.True(Appodeal.isLoaded(Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO));
        // A value of 0 stands for no banner; showing puts the banner at the top, and hiding brings
        // the value back to 0.
        Assert.Equal(0, client.bannerShownAt);
        ads.showHideBanner(true);
        Assert.Equal(Appodeal.BANNER_TOP, client.bannerShownAt);
        ads.showHideBanner(false);
        Assert.Equal(0, client.bannerShownAt);

        // A loaded interstitial plays and the SDK's automatic caching loads the next, so a second plays too.
        ads.showInterstitial();
        ads.showInterstitial();
        Assert.True(Appodeal.isLoaded(Appodeal.INTERSTITIAL));
        // Both interstitials went through Appodeal, so customAds recorded none.
        Assert.False(customAds.instance.interstitialsShown);
        Assert.True(uiPanel.activeSelf);

        Assert.True(Host.Click(GameObject.Find("Garage/WatchVideoPanel/WatchVideo")));
        Assert.Equal(1500, playerPrefz.getCash());
        Assert.Equal("1500", GameObject.Find("Garage/Cash").GetComponent<Text>().text);
        Assert.False(menu.watchVideoPanel.activeSelf);
        // One more frame has to run without errors once the reward has closed the panel.
        Host.Step();
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AfterTheVehicleShopsVideoASecondRewardedVideoRevivesALostLevel()
    {
        Scenes.Start();
        // Cash of 4 becomes 1004 after the shop video, so that video paid 1000. The revive later
        // leaves it at 1004, so the second video pays no cash.
        playerPrefz.setCash(4);
        Host.Open("garage");
        Host.Step();
        // The four clicks run in this order, each under GarageMain, and each one must succeed.
        foreach (string button in new[] { "Hub/Vehicles", "Vehicles/Canvas/MainPanel/Next", "Vehicles/Canvas/MainPanel/Purchase", "Vehicles/Canvas/WatchVideoPanel/Watch" })
            Assert.True(Host.Click(GameObject.Find("GarageMain/" + button)));
        Assert.Equal(1004, playerPrefz.getCash());

        Host.Open("Game_Play");
        inGameUiManager ui = inGameUiManager.instance;
        TimeController clock = null;
        vehicleHealth car = null;
        Scenes.Build(() =>
        {
            clock = Scenes.Root("Timer").AddComponent<TimeController>();
            // With maxTime 3, the 2.1 s run below is enough for the level to be lost.
            clock.maxTime = 3;
            clock.timeText = Scenes.Child("Time", clock.gameObject).AddComponent<Text>();
            GameObject vehicle = Scenes.Root("Car");
            car = vehicle.AddComponent<vehicleHealth>();
            car.maxHealth = 100;
            car.healthBar = Scenes.Child("HealthBar", vehicle).AddComponent<Image>();
            car.explosion = vehicle.AddComponent<ParticleSystem>();
            car.vehicleController = vehicle.AddComponent<RCC_CarControllerV3>();
        });

        // Time runs out and the car is wrecked: the level is lost and time stands still.
        Host.Run(2.1f);
        Assert.True(ui.losePanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Damage of 100 equals maxHealth, so the car is destroyed on the next step.
        car.decreaseHealth(100);
        Host.Step();
        Assert.True(car.destroyed);

        // The revive closes all three panels, restores full health, re-enables the car controller
        // and sets the time scale back to 1.
        Assert.True(Host.Click(GameObject.Find("Canvas/GameOverVideoPanel/WatchVideo")));
        Assert.False(ui.losePanel.activeSelf);
        Assert.False(ui.gameOverPanel.activeSelf);
        Assert.False(ui.gameOverPanelRewardedVideo.activeSelf);
        Assert.Equal(100, car.health);
        Assert.False(car.destroyed);
        Assert.True(car.vehicleController.enabled);
        Assert.Equal(1f, Time.timeScale);
        // 1.05 s after the revive the timer reads "2 / 3", and the cash is unchanged.
        Host.Run(1.05f);
        Assert.Equal("2 / 3", clock.timeText.text);
        Assert.Equal(1004, playerPrefz.getCash());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BannersShowTwoUntilEscapeTakesThemDownAndGoesToTheFirstScene()
    {
        Scenes.Start();
        Host.Open("mainmenu");
        Scenes.Build(() => Scenes.Root("Banners").AddComponent<Banners>());
        Host.Step();
        // Two banners are up: a standard one at the bottom and a 3D one at the top.
        Assert.Equal(StartAppWrapper.BannerType.STANDARD, StartAppWrapper.banners[StartAppWrapper.BannerPosition.BOTTOM]);
        Assert.Equal(StartAppWrapper.BannerType.THREED, StartAppWrapper.banners[StartAppWrapper.BannerPosition.TOP]);

        // Escape is held for one step and released for the next. After the release both banners
        // are gone and the splash scene is active.
        Host.SetKey(KeyCode.Escape, true);
        Host.Step();
        Host.SetKey(KeyCode.Escape, false);
        Host.Step();
        Assert.Empty(StartAppWrapper.banners);
        Assert.Equal("splash", SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Errors);
    }
}
