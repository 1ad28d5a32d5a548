/*
 * Runs the main menu: its buttons play a click sound and then start the game, call AdsManagerZ's
 * more-apps, feedback and rating helpers, or show and answer an exit prompt. Awake shows a loading
 * panel for one second, after which loading_f replaces it with the banner ad; Start hides the
 * banner again, so the banner only appears once loading_f runs. The static isBackToMainMenu is set
 * when Play is pressed, so each later return to this scene calls showAdSelectionId in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class mainmenu : MonoBehaviour {

    public static bool isBackToMainMenu = false;
    public Text coinText;
    public AudioClip btnPressed;
    public GameObject exitPanel;
    AndroidJavaClass exitClass;
    AndroidJavaObject exitClassObject;
    public GameObject loadingP;
    public GameObject toBeAdCont;
    void Awake() {
        AdsManagerZ.HideBanner();
        loadingP.SetActive(true);
        Invoke("loading_f", 1f);
        funcZ();
    }
    public void loading_f() {
        loadingP.SetActive(false);
        AdsManagerZ.ShowBanner();
    }

    public void funcZ() {
    }
    // Start is called before the first frame update
    void Start() {
        AdsManagerZ.HideBanner();
        if (isBackToMainMenu) {
            AdsManagerZ.showAdSelectionId();
        }
    }

    // Update is called once per frame
    void Update() {
        // Escape also calls showAdSelectionId each time it opens the exit panel.
        if (Input.GetKeyUp(KeyCode.Escape)) {
            Debug.Log("ecs");
            Debug.Log("ecs");
            AdsManagerZ.showAdSelectionId();
            exitPanel.gameObject.SetActive(true);
        }
        // Refreshes every frame so the coin count follows any change to the coin store; a missing key
        // reads as 0.
        coinText.text = PlayerPrefs.GetInt(playerPrefz.CASH).ToString("");
    }

    public void OnBtnPlay() {
        // Points the selection carousel at characters before scene 1 loads.
        LevelSelection.STATE_UNI = 1;
        GetComponent<AudioSource>().PlayOneShot(btnPressed);
        isBackToMainMenu = true;
        Application.LoadLevel(1);
        AdsManagerZ.HideBanner();
        loadingP.SetActive(true);
    }

    public void OnBtnMoreApps() {
        GetComponent<AudioSource>().PlayOneShot(btnPressed);
        AdsManagerZ.moreAppsLink();
    }
    public void OnBtnFeedBack() {
        GetComponent<AudioSource>().PlayOneShot(btnPressed);
        AdsManagerZ.SendFeedbackMail();
    }

    public void OnBtnRateUs() {
        GetComponent<AudioSource>().PlayOneShot(btnPressed);
        AdsManagerZ.RateUs();
    }

    public void OnBtnExitApp() {
        GetComponent<AudioSource>().PlayOneShot(btnPressed);
        exitPanel.gameObject.SetActive(true);
    }

    public void OnBtnYes() {
        GetComponent<AudioSource>().PlayOneShot(btnPressed);
        Application.Quit();
    }

    public void OnBtnNo() {
        GetComponent<AudioSource>().PlayOneShot(btnPressed);
        exitPanel.gameObject.SetActive(false);
    }

    public Transform zekh;
}
