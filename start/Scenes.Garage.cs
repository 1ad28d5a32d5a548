// The garage scene: the hub (garageMainController) that opens one of three sets, each with its
// canvas: the car choice (Garage_setting: one car of Cars shown at a time with its stat bars, the
// arrows, Next or the video button, then the tyre and paint panel, then the level canvas), the paint
// shop (controller_garage: colour boxes and Apply for coins, with its particles and car; its Back
// leaves as the vehicle shop's does) and the vehicle shop (VehicleSelection under
// garageMenuController's main, weapon and paint panels and the watch-video panel); the bonnet that
// opens (EngineModule) and two showroom props (colorChange, mat_change).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GameStart
{
    public static partial class Scenes
    {
        /// <summary>
        /// The three set roots are built inactive under the active hub root, so they stay hidden
        /// when Build activates the roots; the engine bonnet and the props follow as their own
        /// roots.
        /// </summary>
        static partial void GarageScene()
        {
            Ads();
            var hub = Root("GarageMain").AddComponent<garageMainController>();
            hub.mainCanvas = Child("Hub", hub.gameObject);
            hub.mainCanvas.AddComponent<Canvas>();
            // The order of this array fixes each set's index, 0 car choice, 1 paint shop and 2
            // vehicle shop, which buttonSub, mainSubObjects and objectSets all share.
            GameObject[] sets = { CarChoice(hub.gameObject), PaintShop(hub.gameObject), VehicleShop(hub.gameObject) };
            hub.mainSubObjects = new GameObject[sets.Length];
            for (int i = 0; i < sets.Length; i++)
            {
                // Each button needs its own copy of the index; a lambda that captured i would see
                // 3 after the loop.
                int set = i;
                hub.objectSets.Add(sets[i]);
                // Each helper must give its set a direct child named Canvas; otherwise
                // transform.Find returns null and reading gameObject throws.
                hub.mainSubObjects[i] = sets[i].transform.Find("Canvas").gameObject;
                // The hub button takes the set root's name: CarChoice, PaintShop or Vehicles.
                Button(sets[i].name, hub.mainCanvas, () => hub.buttonSub(set));
            }
            // The Back on the paint shop's canvas looks up the vehicle shop's VehicleSelection on
            // sets[2] when clicked, not when it is laid out.
            Button("Back", hub.mainSubObjects[1], () => sets[2].GetComponent<VehicleSelection>().Return("mainmenu"));

            var engine = Root("Engine").AddComponent<EngineModule>();
            // EngineModule gets a one-element array holding only this bonnet.
            engine.rotraryBonuts = new[] { Child("Bonnet", engine.gameObject) };
            engine.valueAngle = 60;
            engine.valueTime = 1;

            GameObject props = Root("Props");
            GameObject balloon = Child("Balloon", props);
            balloon.AddComponent<MeshRenderer>().sharedMaterials = new[] { GarageMaterial("Balloon") };
            balloon.AddComponent<colorChange>();
            var sign = Child("Sign", props).AddComponent<mat_change>();
            Child("Board", sign.gameObject).AddComponent<MeshRenderer>();
            sign.orignal_mat = new[] { GarageMaterial("Sign") };
        }

        /// <summary>
        /// Each call makes a new Material, so no two renderers laid out here share one; the name
        /// only labels it.
        /// </summary>
        static Material GarageMaterial(string name) { return new Material(Shader.Find("Standard")) { name = name }; }

        /// <summary>
        /// Builds three cars, inactive at first. Each has a body tagged _body with paint options
        /// and a Wheels object tagged _wheel with five rims. speedSetting[i] holds car i's stats,
        /// read into the three bars.
        /// </summary>
        static GameObject CarChoice(GameObject hub)
        {
            GameObject garage = Child("CarChoice", hub, false);
            var setting = garage.AddComponent<Garage_setting>();
            setting.CAR_ = Child("Cars", garage);
            var paints = new[] { Color.white, Color.red, Color.blue };
            setting.speedSetting = new Garage_setting.accel[3];
            for (int i = 0; i < 3; i++)
            {
                // Speed and engine rise by 0.2 a car: car 0 gets 0.5 and 0.4, car 2 gets 0.9 and
                // 0.8, and steering is 0.6 for each.
                setting.speedSetting[i] = new Garage_setting.accel { speed = 0.5f + i * 0.2f, engine = 0.4f + i * 0.2f, steering = 0.6f };
                GameObject car = Child("Car" + i, setting.CAR_, false);
                GameObject body = Child("Body", car);
                body.tag = "_body";
                body.AddComponent<MeshRenderer>().sharedMaterials = new[] { GarageMaterial("Car" + i) };
                var paint = body.AddComponent<custom_options_prefs>();
                paint.selection_scene = true;
                paint.select_type = custom_options_prefs.type.paintJob;
                // All bodies share this array, which also sizes the paint buttons below, so there
                // is one button per colour.
                paint.p_color = paints;
                GameObject wheels = Child("Wheels", car);
                wheels.tag = "_wheel";
                var rims = wheels.AddComponent<custom_options_prefs>();
                rims.selection_scene = true;
                rims.select_type = custom_options_prefs.type.wheel;
                // Only Rim0 starts active; the five rims pair with the five Tyre buttons built
                // below.
                for (int r = 0; r < 5; r++) Child("Rim" + r, wheels, r == 0);
            }
            setting.cam = Child("Camera", garage);
            setting.cam.AddComponent<Camera>();

            GameObject canvas = Child("Canvas", garage);
            canvas.AddComponent<Canvas>();
            GameObject panel = Child("CarPanel", canvas);
            setting.engine_ = Child("Engine", panel).AddComponent<Image>();
            setting.speed_ = Child("Speed", panel).AddComponent<Image>();
            setting.steering_ = Child("Steering", panel).AddComponent<Image>();
            // pkg_1 groups the stat panel with the two arrow buttons.
            setting.setting1 = new Garage_setting.pkg_1
            {
                setting1 = panel,
                leftB = Button("Left", canvas, setting.left).gameObject,
                rightB = Button("Right", canvas, setting.right).gameObject,
            };
            setting.next_button = Button("Next", canvas, setting.next).gameObject;
            setting.video_button = Button("Video", canvas, setting.ShowVideo).gameObject;
            Button("Back", canvas, setting.back);
            // The tyre and paint panel starts hidden.
            setting.setting2 = Child("PaintPanel", canvas, false);
            setting.paintIm = new Image[paints.Length];
            for (int i = 0; i < paints.Length; i++)
            {
                // A copied index, for the same reason as in the hub loop.
                int paint = i;
                setting.paintIm[i] = Button("Paint" + i, setting.setting2, () => setting.paint_j(paint)).gameObject.AddComponent<Image>();
            }
            for (int i = 0; i < 5; i++)
            {
                int rim = i;
                Button("Tyre" + i, setting.setting2, () => setting.tyre_j(rim));
            }

            // Next from the paint panel shows the level canvas and asks its LevelSelection for an ad.
            setting.mainCanvas = Child("LevelCanvas", canvas, false);
            // The level canvas is both the LevelSelection's host and its level buttons' parent, so
            // Levels adds the AudioSource and LevelSelection to this hidden canvas.
            Levels(setting.mainCanvas, setting.mainCanvas);
            return garage;
        }

        /// <summary>
        /// The car's renderer and the controller hold the same two Material objects, so any change
        /// the controller makes to prn, thisM1 or animColors shows on this car.
        /// </summary>
        static GameObject PaintShop(GameObject hub)
        {
            GameObject shop = Child("PaintShop", hub, false);
            var paint = shop.AddComponent<controller_garage>();
            Material body = GarageMaterial("PaintBody"), trim = GarageMaterial("PaintTrim");
            Child("Car", shop).AddComponent<MeshRenderer>().sharedMaterials = new[] { body, trim };
            paint.prn = body;
            paint.thisM1 = trim;
            paint.animColors = new[] { new controller_garage.moreColors { cArray = new[] { body, trim } } };
            paint.colorsPaint = new[] { Color.red, Color.blue, Color.green, Color.black };
            paint.mainParticlesGO = Child("PaintParticles", shop);
            Child("Spray0", paint.mainParticlesGO).AddComponent<ParticleSystem>();
            Child("Spray1", paint.mainParticlesGO).AddComponent<ParticleSystem>();

            GameObject canvas = Child("Canvas", shop);
            canvas.AddComponent<Canvas>();
            paint.cashT = Child("Cash", canvas).AddComponent<Text>();
            paint.applyPaintT = Child("ApplyText", canvas).AddComponent<Text>();
            // Apply sits on the canvas root, apart from the tab panels, so it stays visible
            // whichever tab is open.
            paint.ApplyButtonPaint = Button("Apply", canvas, paint.APPLY_BUTTON_P).gameObject;
            // Box 0 is the white button; controller_garage clones it after itself for each colour.
            GameObject colours = Child("PaintPanel", canvas);
            paint.paintBoxesParent = Child("Boxes", colours);
            paint.basicButton = Child("White", paint.paintBoxesParent).AddComponent<Button>();
            Child("Colour", paint.basicButton.gameObject).AddComponent<Image>();
            paint.imgFrame = Child("Frame", colours);
            paint.imgFrame.AddComponent<Image>();
            Child("Scrollbar", colours).AddComponent<Scrollbar>();
            // The wheel panel starts hidden and the paint panel shown.
            GameObject wheels = Child("WheelPanel", canvas, false);
            paint.basicWheelButton = Child("Wheel", wheels).AddComponent<Button>();
            // Index 0 is the paint panel and 1 the wheel panel, matching the numbers the PaintTab
            // and WheelTab buttons pass to changed_state.
            paint.jetsport1 = new[] { colours, wheels };
            Button("PaintTab", canvas, () => paint.changed_state(0));
            Button("WheelTab", canvas, () => paint.changed_state(1));
            return shop;
        }

        /// <summary>
        /// The canvas carries garageMenuController and its three animated panels, while
        /// VehicleSelection sits on the set root and fills the main, weapon and paint panels with
        /// its buttons and texts.
        /// </summary>
        static GameObject VehicleShop(GameObject hub)
        {
            GameObject shop = Child("Vehicles", hub, false);
            GameObject canvas = Child("Canvas", shop);
            canvas.AddComponent<Canvas>();
            var menu = canvas.AddComponent<garageMenuController>();
            // All three panels start active; only the watch-video panel starts hidden.
            GameObject main = Child("MainPanel", canvas), weapons = Child("WeaponPanel", canvas), paints = Child("PaintPanel", canvas);
            menu.mainPanelAnim = main.AddComponent<Animator>();
            menu.weaponPanelAnim = weapons.AddComponent<Animator>();
            menu.paintPanel = paints.AddComponent<Animator>();
            Button("Main", canvas, menu.showMainPanel);
            Button("Weapons", canvas, menu.showWeaponPanel);
            Button("Paint", canvas, menu.showPaintPanel);
            menu.watchVideoPanel = Child("WatchVideoPanel", canvas, false);
            Button("Watch", menu.watchVideoPanel, menu.watchVideo);
            Button("Close", menu.watchVideoPanel, () => menu.showWatchVideoPanel(false));

            var selection = shop.AddComponent<VehicleSelection>();
            // The cash key comes from playerPrefz, so this shop reads the same stored cash as the
            // rest of the game.
            selection.cashString = playerPrefz.CASH;
            selection.lastSelectedVehicle = "Selected Vehicle";
            selection.lastSelectedColor = "Selected Color";
            selection.paintCost = 200;
            selection.paintJobs = new List<Color> { Color.white, Color.red, Color.blue };
            string[] names = { "Jeep", "Tank", "Truck" };
            int[] costs = { 0, 500, 1500 };
            // The Jeep costs 0 and starts purchased, while the Tank (500) and Truck (1500) start
            // locked. Each vehicle gets its own paint material, an empty vehicleBody list and two
            // locked weapons, Gun at 100 and Rocket at 300, whose objects start hidden.
            for (int v = 0; v < names.Length; v++)
            {
                // Vehicle objects start inactive.
                GameObject vehicle = Child(names[v], shop, false);
                Material mat = GarageMaterial(names[v] + "Paint");
                Child("Body", vehicle).AddComponent<MeshRenderer>().sharedMaterials = new[] { mat };
                selection.vehicles.Add(new VehicleSelection.vehicle
                {
                    name = names[v], amount = costs[v], purchased = v == 0, state = v == 0 ? "purchased" : "locked",
                    mat = mat, vehicleObject = vehicle, vehicleBody = new List<Renderer>(),
                    weapons = new List<VehicleSelection.vehicle.weapon>
                    {
                        new VehicleSelection.vehicle.weapon { name = "Gun", amount = 100, state = "locked", weaponObject = Child("Gun", vehicle, false) },
                        new VehicleSelection.vehicle.weapon { name = "Rocket", amount = 300, state = "locked", weaponObject = Child("Rocket", vehicle, false) },
                    },
                });
            }
            selection.cashText = Child("Cash", main).AddComponent<Text>();
            selection.productName = Child("ProductName", main).AddComponent<Text>();
            selection.productCost = Child("ProductCost", main).AddComponent<Text>();
            Button("Previous", main, selection.PreviousVehicle);
            Button("Next", main, selection.NextVehicle);
            selection.purchaseButton = Button("Purchase", main, selection.purchase);
            selection.selectButton = Button("Select", main, selection.selectVehicle);
            // The same Return call that the paint shop's Back makes.
            Button("Back", main, () => selection.Return("mainmenu"));
            for (int w = 0; w < 2; w++)
            {
                int weapon = w;
                // Button w passes w, matching the weapons list order: 0 is Gun and 1 is Rocket.
                selection.weaponButtons.Add(Button("Weapon" + w, weapons, () => selection.pickWeapon(weapon)));
            }
            selection.weaponPurchaseButton = Button("BuyWeapon", weapons, selection.purchaseWeapon);
            selection.weaponSelectButton = Button("SelectWeapon", weapons, selection.selectWeapon);
            // One button per paintJobs entry, and each passes its own index into that list.
            for (int c = 0; c < selection.paintJobs.Count; c++)
            {
                int colour = c;
                Button("Colour" + c, paints, () => selection.selectColor(colour));
            }
            return shop;
        }
    }
}
