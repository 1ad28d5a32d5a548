/*
 * Wraps the Appodeal SDK as a singleton that survives scene loads. Awake keeps only the newest
 * copy and calls init, which starts interstitial, banner and rewarded-video ads and registers this
 * object for all three callback sets. Other code calls showInterstitial, showRewardedVideo and
 * showHideBanner through instance. Most callbacks only log. A finished rewarded video runs reward,
 * which passes the payoff to whichever game singletons exist at that moment, and when no SDK
 * interstitial is ready the custom one from customAds is shown instead.
 */
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine.SceneManagement;

public class adsController : MonoBehaviour, IInterstitialAdListener, IBannerAdListener, IRewardedVideoAdListener
{
    public static adsController instance;
    public string appKey = "YOUR_APPODEAL_APP_KEY";
    public int award;
    public float point = 100;
    public bool awarded;
    public GameObject OurInterstitialAd;
    public GameObject uiPanel;
    void Awake()
    {
        // If another copy is the instance, that one is destroyed, so the newest object becomes
        // the instance.
        if (instance && instance != this)
        {
            Destroy(instance.gameObject);
        }
        // Keeps this object, and so the SDK callback target, alive across scene loads.
        DontDestroyOnLoad(this);
        instance = this;
        init();
    }

    public void onInterstitialLoaded(bool isPrecache)
    {
        print("Interstitial loaded");
    }

    public void onInterstitialFailedToLoad()
    {
        print("Interstitial failed");
    }

    public void onInterstitialShown()
    {
        print("Interstitial opened");
    }

    public void onInterstitialClosed()
    {
        print("Interstitial closed");
    }

    public void onInterstitialClicked()
    {
        print("Interstitial clicked");
    }

    public void onRewardedVideoLoaded()
    {
        print("Video loaded");
    }

    public void onRewardedVideoFailedToLoad()
    {
        print("Video failed");
    }

    public void onRewardedVideoShown()
    {
        print("Video shown");
    }

    public void onRewardedVideoClosed(bool finished)
    {   
        print("Video closed");
    }

    /// <summary>
    /// The amount and name sent by the SDK are ignored; what the player gets is decided entirely by
    /// reward.
    /// </summary>
    public void onRewardedVideoFinished(int amount, string name)
    {
        reward();
    }
    public void onBannerLoaded(bool precache)
    {
        print("banner loaded");
    }

    public void onBannerFailedToLoad()
    {
        print("banner failed");
    }

    public void onBannerShown()
    {
        print("banner opened");
    }

    public void onBannerClicked()
    {
        print("banner clicked");
    }

    public void init()
    {
        Appodeal.disableLocationPermissionCheck();
        // The three flags are OR-ed into one mask so a single initialize call sets up every ad
        // type used here.
        Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.BANNER | Appodeal.REWARDED_VIDEO);
        // Registration follows initialize and routes every event of the three ad types to this
        // object's methods.
        Appodeal.setRewardedVideoCallbacks(this);
        Appodeal.setInterstitialCallbacks(this);
        Appodeal.setBannerCallbacks(this);
        print("Appodeal initialized.");
    }
    public void showInterstitial()
    {
        print("Show Interstitial function called.");
        if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
        {
            Appodeal.show( Appodeal.INTERSTITIAL);
            
        }
        else
        {
            // Requests a cache so a later call can show the SDK ad; meanwhile the custom
            // interstitial is shown and the scene's "UI Panel" is hidden if present.
            Appodeal.cache(Appodeal.INTERSTITIAL);
            customAds.instance.showCustomInterstitials(true);
            // GameObject.Find only returns active objects, so an already hidden panel is skipped.
            if (GameObject.Find("UI Panel"))
            {
                uiPanel = GameObject.Find("UI Panel");
                uiPanel.SetActive(false);
            }
            
        }
    }
    //It will display the object in our interstitial ad panel.
    public void showHideJsonAdObject(int i, bool value)
    {
        // i is a child index of OurInterstitialAd; an index past its child count makes GetChild
        // throw.
        OurInterstitialAd.transform.GetChild(i).gameObject.SetActive(value);
    }
    public void showRewardedVideo()
    {
        print("Rewarded function called.");
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }
    public void showHideBanner(bool value)
    {
        if (value)
        {
            print("Show Banner function called.");
            // The banner is shown at the top position, while hiding uses the general banner flag.
            Appodeal.show(Appodeal.BANNER_TOP);
        }
        else
        {
            print("Hide Banner function called.");
            Appodeal.hide(Appodeal.BANNER);
        }
    }
    void reward()
    {
        // Each receiver is a singleton that may not exist in the current scene, so only those
        // present act, and several can act in one call.
        if (VehicleSelection.instance)
        {
            VehicleSelection.instance.reward();
        }
        if (TimeController.instance)
        {
            TimeController.instance.reset();
        }
        if (inGameUiManager.instance)
        {
            inGameUiManager.instance.showLosePanel(false);
            inGameUiManager.instance.showGameOverPanel(false);
            inGameUiManager.instance.showGameOverRewardedVideoPanel(false);
        }
        if (vehicleHealth.instance)
        {
            vehicleHealth.instance.increaseHealth();
        }
        if (Garage_setting.instance)
        {
            Garage_setting.instance.ShowVideoReward();
        }
        // Nothing in this class resets awarded, so it stays true after the first reward.
        awarded = true;
        print("Rewarded.");
    }
}
