/*
 * Shows a standard StartApp banner at the bottom and a 3D one at the top, then draws a full-width
 * Back button. Pressing it, or releasing Escape, removes both banners and loads scene 0.
 */
using UnityEngine;

public class Banners : MonoBehaviour {
    void Start()
    {
        StartApp.StartAppWrapper.addBanner(StartApp.StartAppWrapper.BannerType.STANDARD, StartApp.StartAppWrapper.BannerPosition.BOTTOM);
        StartApp.StartAppWrapper.addBanner(StartApp.StartAppWrapper.BannerType.THREED, StartApp.StartAppWrapper.BannerPosition.TOP);
    }
    void OnGUI()
    {
        // The button fills the middle fifth of the screen; e.g. on a 1920-pixel-high screen it is
        // 384 px tall with its top at 768.
        int buttonHeight = Screen.height / 5;
        Rect rectHolder = new Rect(0, 2 * buttonHeight, Screen.width, buttonHeight);

        GUIStyle buttonFont = new GUIStyle(GUI.skin.button);
        // The font is a twelfth of the screen width in landscape and of the height otherwise.
        if (Screen.orientation == ScreenOrientation.Landscape)
        {
            buttonFont.fontSize = Screen.width / 12;
        }
        else
        {
            buttonFont.fontSize = Screen.height / 12;
        }
        if (GUI.Button(rectHolder, "Back", buttonFont) || Input.GetKeyUp(KeyCode.Escape))
        {
            StartApp.StartAppWrapper.removeBanner(StartApp.StartAppWrapper.BannerPosition.TOP);
            StartApp.StartAppWrapper.removeBanner(StartApp.StartAppWrapper.BannerPosition.BOTTOM);
            Application.LoadLevel(0);
        }
    }
}
