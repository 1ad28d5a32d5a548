// The car shop scene: the shop canvas (purchase_m: one car shown at a time, the arrows, cash,
// Purchase with its Yes/No panel, Select) with ui_mod's Campaign, Garage, LevelSelection and
// MainMenu, and the mode canvas (ui_mod) with the three modes and Back.
using UnityEngine;
using UnityEngine.UI;

namespace GameStart
{
    public static partial class Scenes
    {
        static partial void CarShopScene()
        {
            GameObject canvas = Root("Canvas");
            canvas.AddComponent<Canvas>();
            var shop = canvas.AddComponent<purchase_m>();
            shop.purchaseModule = true;
            shop.BACK_TO_SCENE_NUM = 3; // levelSelection
            shop.list = new GameObject[shop.arrayP.Length];
            for (int i = 0; i < shop.list.Length; i++) shop.list[i] = Child("Car" + i, canvas);
            shop.cashT = Child("Cash", canvas).AddComponent<Text>();
            shop.leftB = Button("Left", canvas, shop.left);
            shop.rightB = Button("Right", canvas, shop.right);
            shop.purchaseButton1 = Button("Purchase", canvas, shop.PurchaseP).gameObject;
            shop.selectButton1 = Button("Select", canvas, shop.selectButton).gameObject;
            shop.PanelPurchase = Child("PurchasePanel", canvas, false);
            Button("Yes", shop.PanelPurchase, shop.yesButton);
            Button("No", shop.PanelPurchase, shop.No);

            var menu = Root("ModeMenu").AddComponent<ui_mod>();
            GameObject modes = Child("ModeCanvas", menu.gameObject, false);
            modes.AddComponent<Canvas>();
            menu.canvas1 = canvas;
            menu.canvas2 = modes;
            Button("Campaign", canvas, menu.campaign);
            Button("Garage", canvas, menu.garage);
            Button("LevelSelection", canvas, menu.selection);
            Button("MainMenu", canvas, menu.mainMenu);
            for (int i = 1; i <= 3; i++)
            {
                int mode = i;
                Button("Mode" + mode, modes, () => menu.modeSel(mode));
            }
            Button("Back", modes, menu.backButton1);
        }
    }
}
