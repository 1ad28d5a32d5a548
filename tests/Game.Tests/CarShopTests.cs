using GameStart;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CarShopTests
{
    static bool Click(string path) { return Host.Click(GameObject.Find(path)); }

    static Button Button(string path) { return GameObject.Find(path).GetComponent<Button>(); }

    [Fact]
    public void CoinsWonBuyCarTwoCarThreeIsTooDearSelectStoresTheCarAndModesLoadLevelSelection()
    {
        Scenes.Start();
        purchase_m.index = 0;
        playerPrefz.setCash(1200);
        Host.Open("carShop");
        Host.Step();
        Assert.Equal("1200", GameObject.Find("Canvas/Cash").GetComponent<Text>().text);
        Assert.True(GameObject.Find("Canvas/Select"));
        Assert.False(Click("Canvas/Left"));

        Assert.True(Click("Canvas/Right"));
        Assert.True(Click("Canvas/Right"));
        Assert.True(GameObject.Find("Canvas/Car2"));
        Assert.False(GameObject.Find("Canvas/Car1"));
        Assert.False(GameObject.Find("Canvas/Select"));
        Assert.True(Click("Canvas/Purchase"));
        Assert.True(Click("Canvas/PurchasePanel/Yes"));
        Assert.Equal(200, playerPrefz.getCash());
        Assert.Equal("200", GameObject.Find("Canvas/Cash").GetComponent<Text>().text);
        Assert.False(GameObject.Find("Canvas/PurchasePanel"));
        Assert.False(GameObject.Find("Canvas/Purchase"));

        Assert.True(Click("Canvas/Right"));
        Assert.False(Button("Canvas/Purchase").interactable);
        Assert.False(Click("Canvas/Purchase"));
        Assert.False(Click("Canvas/Right"));
        Assert.Equal(3, purchase_m.index);

        Assert.True(Click("Canvas/Left"));
        Assert.True(Click("Canvas/Select"));
        Assert.Equal(2, statics_.CURRENT_ROBOT_CAR);
        Host.Step();
        Assert.Equal("mainmenu", SceneManager.GetActiveScene().name);

        Host.Open("carShop");
        Host.Step();
        Assert.True(GameObject.Find("Canvas/Select"));
        Assert.True(Click("Canvas/Campaign"));
        Assert.False(GameObject.Find("Canvas"));
        Assert.True(Click("ModeMenu/ModeCanvas/Back"));
        Assert.False(GameObject.Find("ModeMenu/ModeCanvas"));
        Assert.True(Click("Canvas/Campaign"));
        Assert.True(Click("ModeMenu/ModeCanvas/Mode2"));
        Assert.Equal(2, statics_.LEVELS_MODE);
        Host.Step();
        Assert.Equal("levelSelection", SceneManager.GetActiveScene().name);
        statics_.LEVELS_MODE = 1;
        Assert.Empty(Host.Errors);
    }
}
