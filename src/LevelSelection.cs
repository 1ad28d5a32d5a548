/*
 * Drives the selection menus: it unlocks saved level progress, blinks the unlocked mission
 * buttons, opens a mission panel, and loads the objective scene with the chosen level number.
 * Awake seeds and clamps the LevelOpen preference before Update uses levelOpen to enable level
 * buttons each frame. Mission and level choices pass through the static btnMission and lvlNoS
 * fields, so the button handlers must run before onBtnSelect and OnLevelSelect. The static
 * CHARACTER, JET, STATE_UNI and freeMode fields keep their values across scene loads, and left1
 * and right1 step a carousel behind a timed lock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
    [System.Serializable] public class section {
        public GameObject characterSelection;
        public GameObject vehicleSelection;
        public GameObject levelSelection;
        public GameObject left;
        public GameObject right;
        public GameObject select;
        public GameObject backFirst;
        public GameObject backSecond;
    }

    public GameObject loading, bg;
    public GameObject backBtn;
    public GameObject showNextBtn, showPrevBtn;
    public GameObject scroll, buttons;
    public GameObject[] missionPanels;
    public GameObject[] missionBtnContent;
    public GameObject[] levelBtn;
    bool isBlink;
    bool isBlinkLvl;
    public int levelOpen, missionOpen;
    public AudioClip bsound;

    public GameObject current_rot, _rot_characters, _rot_jets;
    bool left, right;
    float rotTime = 1f;
    public int TOTAL_LEVELS = 10;

    /// <summary>
    /// These counters are moved by left1 and right1 with no wrap-around or bounds; STATE_UNI picks
    /// which carousel and counter they use, and mainmenu sets it to 1 before loading.
    /// </summary>
    public static int CHARACTER = 1;
    public static int JET = 1;
    public static int STATE_UNI = 1;

    void Awake() {
        // Runs on the first launch only, since the once key exists in PlayerPrefs afterwards.
        if (!PlayerPrefs.HasKey("once")) {
            PlayerPrefs.SetInt("once", 1);
            playerPrefz.setCurrentLevelMODE(1, 1);
            playerPrefz.setCurrentLevelMODE(2, 1);
            playerPrefz.setCurrentLevelMODE(3, 1);
        }
        // Keeps LevelOpen within 1 to TOTAL_LEVELS: a missing key reads 0 and becomes 1, and with
        // 10 levels a stored 11 becomes 10.
        if (PlayerPrefs.GetInt("LevelOpen") <= 0) {
            PlayerPrefs.SetInt("LevelOpen", 1);
        }

        if (PlayerPrefs.GetInt("LevelOpen") >= TOTAL_LEVELS + 1) {
            PlayerPrefs.SetInt("LevelOpen", TOTAL_LEVELS);
        }
        levelOpen = PlayerPrefs.GetInt("LevelOpen");
        Debug.Log(@"lvlopen:" + PlayerPrefs.GetInt("LevelOpen"));
    }

    public IEnumerator leftasdasdasd() {
        yield return new WaitForSeconds(1f);
    }

    // Start is called before the first frame update
    void Start() {
        Debug.Log(PlayerPrefs.GetInt("LevelOpen").ToString()
            + ":ok "
            + PlayerPrefs.GetInt("LevelNo").ToString());

        isBlink = false;
        init1();
    }

    void init1() {
    }

    void Update() {
        if (Input.GetKeyUp(KeyCode.Escape)) {
            if (Application.platform == RuntimePlatform.Android) {
                Application.LoadLevel("mainmenu");
            }
        }

        // Runs every frame, so missionOpen and levelOpen must not exceed the lengths of
        // missionBtnContent and levelBtn.
        for (int i = 0; i < missionOpen; i++) {
            missionBtnContent[i].transform.GetComponent<Button>().interactable = true;
        }
        for (int i = 0; i < levelOpen; i++) {
            levelBtn[i].SetActive(true);
            levelBtn[i].transform.GetComponent<Button>().interactable = true;
        }
        // The flag lets only one blink coroutine run at a time; it clears after the coroutine's
        // full second, and Update then starts another, so the buttons blink once per second.
        if (!isBlink) {
            isBlink = true;
            StartCoroutine(RingBlink());
        }
        if (!isBlinkLvl) {
            isBlinkLvl = true;
            StartCoroutine(RingBlinkLevel());
        }
    }

    public void OnBtnBack() {
        GetComponent<AudioSource>().PlayOneShot(bsound);
        Application.LoadLevel(1);
    }

    IEnumerator RingBlink() {
        for (int i = 0; i < missionOpen; i++) {
            // The first child's Image on each unlocked mission button is hidden for half a second,
            // then shown for half a second.
            missionBtnContent[i].transform.GetChild(0).transform.GetComponent<Image>().enabled = false;
        }
        yield return new WaitForSeconds(.5f);
        for (int i = 0; i < missionOpen; i++) {
            missionBtnContent[i].transform.GetChild(0).transform.GetComponent<Image>().enabled = true;
        }
        yield return new WaitForSeconds(.5f);
        isBlink = false;
    }
    IEnumerator RingBlinkLevel() {
        for (int i = 0; i < levelOpen; i++) {
        }
        yield return new WaitForSeconds(.5f);
        for (int i = 0; i < levelOpen; i++) {
        }
        yield return new WaitForSeconds(.5f);
        isBlinkLvl = false;
    }

    public void OnBtnBackLevels() {
        GetComponent<AudioSource>().PlayOneShot(bsound);
        for (int i = 0; i < missionPanels.Length; i++) {
            missionPanels[i].SetActive(false);
        }
        scroll.SetActive(true);
        buttons.SetActive(true);
    }
    /// <summary>
    /// missionNo is 1-based and is kept in the static btnMission, which onBtnSelect reads to pick
    /// panel missionNo - 1.
    /// </summary>
    public void onBtnMission(int missionNo) {
        btnMission = missionNo;
        missionBtnContent[missionNo - 1].transform.GetComponent<Button>().image.CrossFadeAlpha(0.1f, 0.5f, false);
        GetComponent<AudioSource>().PlayOneShot(bsound);
        for (int i = 0; i < missionPanels.Length; i++) {
            missionPanels[i].SetActive(false);
        }
        onBtnSelect();
    }
    public void onBtnSelect() {
        missionPanels[btnMission - 1].SetActive(true);
        scroll.SetActive(false);
        buttons.SetActive(false);

        for (int i = 0; i < missionPanels[btnMission - 1].transform.childCount; i++) {
        }
        // Activates the selected panel's last child, which must exist or GetChild throws.
        missionPanels[btnMission - 1].transform.GetChild(missionPanels[btnMission - 1].transform.childCount - 1).gameObject.SetActive(true);
    }

    static int btnMission, lvlNoS;
    public void OnBtnLevel(int lvlNo) {
        GetComponent<AudioSource>().PlayOneShot(bsound);
        lvlNoS = lvlNo;
        OnLevelSelect();
    }

    /// <summary>
    /// Saves the level number before the scene changes; the load is deferred one second through
    /// Invoke, which finds the method by name, so renaming loadLevel1 stops the load.
    /// </summary>
    public void OnLevelSelect() {
        OnLoading();
        PlayerPrefs.SetInt("LevelNo", lvlNoS);
        print("abcZ");
        Invoke("loadLevel1", 1f);
    }
    void loadLevel1() {
        print("abc");
        Application.LoadLevel("Objective_Scene");
    }
    public void OnLoading() {
        AdsManagerZ.HideBanner();
        loading.gameObject.SetActive(true);
        bg.gameObject.SetActive(false);
        instan.ShowOfferWallz();
    }


    public GameObject ModeSelectionPanel, LevelSelectionPanel;

    public static bool freeMode;

    void resetBs() {
        right = false;
        left = false;
    }

    public void left1() {
        // Both flags are false only when no turn is running; setting left blocks further presses
        // until resetBs runs rotTime seconds later, when the 120-degree turn ends.
        if (!left && !right) {
            if (LevelSelection.STATE_UNI == 1) {
                current_rot = _rot_characters;
                CHARACTER += 1;
            }
            else {
                current_rot = _rot_jets;
                JET += 1;
            }
            left = true;
            iTween.RotateTo(current_rot, iTween.Hash("y", current_rot.transform.localEulerAngles.y + 120, "time", rotTime, "easetype", iTween.EaseType.linear));
            Invoke("resetBs", rotTime);
        }
    }
    public void right1() {
        if (!left && !right) {
            if (LevelSelection.STATE_UNI == 1) {
                current_rot = _rot_characters;
                CHARACTER -= 1;
            }
            else {
                current_rot = _rot_jets;
                JET -= 1;
            }

            right = true;
            iTween.RotateTo(current_rot, iTween.Hash("y", current_rot.transform.localEulerAngles.y - 120, "time", rotTime, "easetype", iTween.EaseType.linear));
            Invoke("resetBs", rotTime);
        }

    }

    public void SHOW_AD() {
        AdsManagerZ.showAdSelectionId();
        Debug.Log("selection ad z");
    }

    public void ModeButton(int i) {
        // Choice 1 sets free mode and loads the next scene in build order; any other value stays
        // here and swaps the mode panel for the level panel.
        if (i == 1) {
            freeMode = true;
            loading.SetActive(true);
            Application.LoadLevel(Application.loadedLevel + 1);
            instan.ShowOfferWallz();
        }
        else {
            freeMode = false;
            ModeSelectionPanel.SetActive(false);
            LevelSelectionPanel.SetActive(true);
        }
    }
}
