/*
 * Drives three garage panels through a shared "init" Animator bool and exposes a singleton plus ad
 * hooks for a rewarded-video prompt. Showing a panel sets its own bool and clears the other two,
 * leaving only the chosen one set. The main and paint panels also ask VehicleSelection to set up
 * weapons again, and the main panel refreshes product info before that.
 */
using UnityEngine;

public class garageMenuController : MonoBehaviour
{

    public static garageMenuController instance;
    public Animator mainPanelAnim;
    public Animator weaponPanelAnim;
    public Animator paintPanel;

    [Space(10)]
    public GameObject watchVideoPanel;

    void Awake()
    {
        instance = this;
        // Hiding the banner is skipped when no adsController instance exists.
        if (adsController.instance)
        { adsController.instance.showHideBanner(false); }
        customAds.instance.showCustomIconAds(false);
    }
    public void showMainPanel()
    {

        // Each bool is read before it is written, so only values that actually change get set.
        if (!mainPanelAnim.GetBool("init"))
        {
            mainPanelAnim.SetBool("init", true);
        }
        if (weaponPanelAnim.GetBool("init"))
        {
            weaponPanelAnim.SetBool("init", false);
        }
        if (paintPanel.GetBool("init"))
        {
            paintPanel.SetBool("init", false);
        }
        VehicleSelection.instance.currentProductInfo();
        VehicleSelection.instance.initializeWeapons();
    }

    public void showWeaponPanel()
    {
        if (!weaponPanelAnim.GetBool("init"))
        {
            weaponPanelAnim.SetBool("init", true);
        }
        if (mainPanelAnim.GetBool("init"))
        {
            mainPanelAnim.SetBool("init", false);
        }
        if (paintPanel.GetBool("init"))
        {
            paintPanel.SetBool("init", false);
        }
    }
    public void showPaintPanel()
    {
        if (!paintPanel.GetBool("init"))
        {
            paintPanel.SetBool("init", true);
        }
        if (mainPanelAnim.GetBool("init"))
        {
            mainPanelAnim.SetBool("init", false);
        }
        if (weaponPanelAnim.GetBool("init"))
        {
            weaponPanelAnim.SetBool("init", false);
        }
        VehicleSelection.instance.initializeWeapons();
    }
public void showWatchVideoPanel(bool val)
{
    watchVideoPanel.SetActive(val);
}
public void watchVideo()
{
    // Without an adsController, only a log line is written and no video is shown.
    if (adsController.instance)
    {
        adsController.instance.showRewardedVideo();
    }
    else
    {
        Debug.Log("Adscontroller not found.");
    }
}
public void reward()
{
}
}
