/*
 * Runs the splash screen into the main menu and checks the loading bar, the coin display and the
 * two-step exit confirmation.
 */
using GameStart;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    [Fact]
    public void SplashBarFillsOverMaxTimeThenMainMenuShowsCoinsAndExitQuits()
    {
        Scenes.Start();
        playerPrefz.setCash(350);
        Host.Open("splash");
        Host.Run(2.5f);
        // Half full after 2.5 s, so the bar fills over about 5 s, and the scene has changed by 5.1
        // s.
        Assert.InRange(GameObject.Find("Canvas/LoadingBar").GetComponent<Image>().fillAmount, 0.45f, 0.55f);
        Assert.Equal("splash", SceneManager.GetActiveScene().name);

        Host.Run(2.6f);
        Assert.Equal("mainmenu", SceneManager.GetActiveScene().name);
        Assert.Equal("350", GameObject.Find("Canvas/CoinText").GetComponent<Text>().text);

        Assert.True(Host.Click(GameObject.Find("Canvas/Exit")));
        // Exit alone just opens the panel; the quit waits for Yes.
        Assert.False(Host.QuitRequested);
        Assert.True(Host.Click(GameObject.Find("Canvas/ExitPanel/Yes")));
        Assert.True(Host.QuitRequested);
        Assert.Empty(Host.Errors);
    }
}
