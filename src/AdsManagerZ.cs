/*
 * A MonoBehaviour with static methods named for banners, interstitials, mail and rating; every
 * body, including Start and Update, is empty, so each call returns at once with no effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsManagerZ : MonoBehaviour {

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Static methods need no AdsManagerZ instance in the scene to be called.
    /// </summary>
    public static void HideBanner () {
	}

	public static void ShowBanner () {
	}

    public static void loadInterstitialGpEnd () {
	}

	public static void loadAdSelectionId () {
	}

	public static void loadInterstitialExit () {
	}
    
    public static void showInterstitialGpEnd () {
	}

    public static void showAdSelectionId () {
	}
	
	public static void showAdInterstitialExit () {
    }
    
    public static void initBanner() {
	}

    public static void moreAppsLink()
    {
    }

    public static void SendFeedbackMail()
    {
    }

    public static void RateUs()
    {
    }

}
