/*
 * Runs one play session: at start it clears the static mission flags, reads the level number from
 * PlayerPrefs, enables only that level's root under levelObjects and its LEVELS_Z section, and
 * sets how many kills finish the level. Other scripts report progress through the static fields
 * and the public methods such as enemyKilledInfo, CheckWin, GOT_POINT and evadeTextShow. The
 * session ends through Win, Failed, Crashed or END_CHECKPOINTS_LEVEL_COMPLETE. Each of these opens
 * a child panel of allPanels by index, plays a sound and hides the controls. All but the
 * checkpoint ending also freeze time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GamePlayController : MonoBehaviour {

	/// <summary>
	/// Serializable so the boxes array can be filled in the Inspector; JIGSAW_INIT reads the boxes
	/// by index.
	/// </summary>
	[System.Serializable]
	public class jigsaw{
		public Transform[] boxes;
	}

    public GameObject[] positions;
	public GameObject PLAYER;

	public static bool miniMapLevel = true;
	/// <summary>
	/// Only rank 1 counts as a pass in END_CHECKPOINTS_LEVEL_COMPLETE; any other value shows a
	/// loss.
	/// </summary>
	public static int rank = 5;

	public Text remainiingEnemies;

	/// <summary>
	/// Kills needed by CheckWin. It stays 100 unless levelsSet replaces it, which it does only for
	/// levels 1 to 5.
	/// </summary>
	int totalEnemies = 100;
	int lvlNo;
	int unLockedLvl;

	public GameObject allPanels;
	public GameObject levelObjects;
	public GamePlayUIController gpuiScript;

	public AudioClip failSound;
	public AudioClip winSound;
	public AudioSource mainCamAudio;

	public Text pointsText;
	public Text timeText;
	public Text failText;
    public Image starsEarned;
    public static float distance;
	int ntime;
	float myTime;
	int coin;

    public static int transformToRobo;
	public static int carobotsTransported;
	public static int noOfTimesTruckDestroyed;
	private bool once;

	//mission giving static vars
	public static bool attackersBIKE;
	public static bool attackersCAR;
	public static bool attackersBUS;

	public static bool FLYMODE;

	/// <summary>
	/// Shared kill counter: enemyKilledInfo increments it, while staticAllZero and CheckWin reset
	/// it.
	/// </summary>
	public static int ENEMIES_DEAD;

	public static bool cannotReverse;

	public static int RINGS_COLLECTED;

	public GameObject key;
	public static bool gotKey;

	public static int attackCount;
	public GameObject WATERO;

	/// <summary>
	/// Set by the first of CheckWin, Failed or Crashed; once set, Failed and Crashed do nothing and
	/// CheckWin cannot schedule a second win.
	/// </summary>
	public static bool GAMEPLAY_END;
	public static bool AI_CONTROL;
	public static bool PRO_CONTROL;

	public jigsaw CURRENT_GAME;

	/// <summary>
	/// Awake assigns this, so the last controller to wake is the one other scripts reach.
	/// </summary>
	public static GamePlayController instance;

	public GameObject LEVEL1_ANIM;
	public GameObject LEVEL1_After;
	public GameObject PKG_AERO;

	public GameObject MAIN_CAMERA;
    public GameObject second;

	//EVADE
	public GameObject[] LEVELS_Z;
	public GameObject Extra_V;
	/// <summary>
	/// While true, Update rewrites the checkpoint counter text every frame.
	/// </summary>
	private bool rem_level;
	public static float percentHealth;
	public static float percentStars;
	public GameObject E_nextButton;
	public Text E_textPoints;
	public Text E_textEnd;
	public GameObject E_mainCamera;

	/// <summary>
	/// Set by evadeTextShow and read later by nextEvadeC, so the coroutine shrinks the same panel
	/// that was shown.
	/// </summary>
	private GameObject tempPanel;


	/// <summary>
	/// GOT_POINT only checks whether this is above zero.
	/// </summary>
	public int BPwithdraw;
	public int BPdeposit;
	public int BPtransfer;
	public int BPmeeting;

	/// <summary>
	/// Static fields survive a scene reload, so Start clears them before each session; otherwise a
	/// GAMEPLAY_END left by an earlier ending would block Failed, Crashed and CheckWin.
	/// </summary>
	void staticAllZero()
	{
		attackersBIKE = false;
		attackersCAR = false;
		attackersBUS = false;

		FLYMODE = false;

		ENEMIES_DEAD = 0;
		totalEnemies = 100;

		cannotReverse = false;

		gotKey = false;
		attackCount = 0;

		RINGS_COLLECTED = 0;

		statics_.objective_complete = false;
		statics_.effected_main = false;
		statics_.hammer_canAttack = true;
		GAMEPLAY_END = false;
	}

	/// <summary>
	/// Finds the MapCanvasController by type on every call, then points it and PLAYER at the given
	/// vehicle.
	/// </summary>
	public void setNewCar(Transform car)
	{
		print ("setNewCar");
		FindObjectOfType<MapCanvasController> ().playerTransform = car;
		PLAYER = car.gameObject;
	}

	/// <summary>
	/// Awake runs before any Start, so instance and PLAYER are ready when other objects start; the
	/// tag lookup runs only when no player was assigned in the Inspector.
	/// </summary>
	void Awake()
	{

		instance = this;
		AdsManagerZ.loadInterstitialGpEnd ();

		if (!PLAYER) {
			PLAYER = GameObject.FindGameObjectWithTag ("Player");
		}

	}

	void Start () 
	{
		// levelsSet sets playerMode to 1 again, so 2 remains only when Starter returns early on a
		// missing level number.
		GamePlayUIController.playerMode = 2;
		gpuiScript.ShowControls ();
		print ("start");
		AdsManagerZ.HideBanner ();
		if (playerPrefz.getCurrentLevel () < 1) {
			playerPrefz.setCurrentLevel (1);
		}
		// This must come before Starter, because staticAllZero resets totalEnemies to 100 and
		// levelsSet then replaces it with the level's count.
		staticAllZero ();
		Starter ();
	}


	public void Starter()
	{

		#region LEVEL VEHICLE INIT
		lvlNo = PlayerPrefs.GetInt ("LevelNo");
		unLockedLvl = PlayerPrefs.GetInt ("LevelOpen");
		// A missing level number is stored as 1 and the scene reloads.
		if (lvlNo <= 0) {
			PlayerPrefs.SetInt ("LevelNo", 1);
			Application.LoadLevel (Application.loadedLevel);
			return;
		}
		// Disables every level root and then enables child lvlNo - 1, so level 3 enables child 2.
		// A level number above the child count throws out of range.
		for (int i = 0; i < levelObjects.transform.childCount; i++) {
			levelObjects.transform.GetChild (i).gameObject.SetActive (false);
		}
		levelObjects.transform.GetChild (lvlNo - 1).gameObject.SetActive (true);
		levelsSet ();
		// Restores normal speed, because an earlier ending may have left the time scale at 0.
		Time.timeScale = 1.0f;
		#endregion
	}
	void offit1(){
		GameObject.Find ("GamePlayUIController").GetComponent<GamePlayUIController> ().HideControls ();
	}
	public void LEVEL1_after()
	{
		LEVEL1_After.SetActive (true);
		gpuiScript.ShowControls ();
	}

	/// <summary>
	/// Activates the first totalNUM boxes and marks one of them, chosen at random, as holding the
	/// map. The integer Random.Range excludes its upper bound, so with totalNUM 4 winnerNo is
	/// between 0 and 3. The first child of each box must have a mapInBox component.
	/// </summary>
	void JIGSAW_INIT(int totalNUM)
	{
		int winnerNo = Random.Range(0, totalNUM);
		for (int i = 0; i < totalNUM; i++) {
			CURRENT_GAME.boxes [i].gameObject.SetActive (true);
			if (i == winnerNo) {
				CURRENT_GAME.boxes [i].GetChild (0).GetComponent<mapInBox> ().consistMap = true;
			} else {
				CURRENT_GAME.boxes [i].GetChild (0).GetComponent<mapInBox> ().consistMap = false;
			}
		}
	}

	void levelsSet()
	{
		
		GamePlayUIController.playerMode = 1;
		gpuiScript.ShowControls ();

        // Levels 1, 2, 3 and 5 need 3 kills. Level 4 reuses the level 3 section LEVELS_Z[2], adds
        // Extra_V and needs 6 kills.
        if (lvlNo == 1)
        {
			LEVELS_Z [0].SetActive (true);
			totalEnemies = 3;
        }
        else if (lvlNo == 2)
        {
			LEVELS_Z [1].SetActive (true);
			totalEnemies = 3;
        }
        else if (lvlNo == 3)
        {
			LEVELS_Z [2].SetActive (true);
			totalEnemies = 3;
        }
		else if (lvlNo == 4)
		{
			LEVELS_Z [2].SetActive (true);
			Extra_V.SetActive (true);
			totalEnemies = 6;
		}
        else if (lvlNo == 5)
        {
			LEVELS_Z [3].SetActive (true);
            totalEnemies = 3;
        }
    }

	void Update () 
	{
		if (GamePlayUIController.isStart) {
			// Uses scaled deltaTime, so the timer stops while time is frozen; ntime truncates, so
			// 12.9 s shows as 12.
			myTime += Time.deltaTime;
			ntime = (int)myTime;        
		}
		if (rem_level) {
			
			remainiingEnemies.text = "CheckPoints : " + RINGS_COLLECTED + "/ "+ checkPoint.number_of_checkpoints.ToString();
		}
	}

	public void CheckWin()
	{
		// The GAMEPLAY_END check makes the win fire once, even when more kills arrive during the 5
		// second delay.
		if (ENEMIES_DEAD >= totalEnemies && !GAMEPLAY_END) {
			GAMEPLAY_END = true;
			Invoke ("Win", 5.0f);
			ENEMIES_DEAD = 0;
		}
	}
        
	public void playerPos()
	{
		// Uses the same lvlNo - 1 index as the level roots, so positions must be ordered by level.
		PLAYER.transform.position = positions[lvlNo - 1].transform.position;
		PLAYER.transform.rotation = positions[lvlNo - 1].transform.rotation;
	}

    public void HIDEE()
    {
        gpuiScript.HideControls();
    }
	/// <summary>
	/// Win neither checks nor sets GAMEPLAY_END. Any single-use guard comes from the caller, as in
	/// CheckWin, and each call adds another 200 to both cash keys.
	/// </summary>
	public void Win()
	{
		Debug.Log ("in win");

		mainCamAudio.Stop ();
		mainCamAudio.PlayOneShot (winSound);

		PlayerPrefs.SetInt (playerPrefz.CASH, PlayerPrefs.GetInt (playerPrefz.CASH) + 200);
		PlayerPrefs.SetInt ("LevelCash", PlayerPrefs.GetInt ("LevelCash") + 200);

        // Panel indices under allPanels are fixed by these methods: 1 is fail, 2 is win, 4 is the
        // checkpoint result and 5 is crash.
        allPanels.transform.GetChild(2).gameObject.SetActive(true);

		pointsText.text = "Points Earned: 200";
		timeText.text = "Time Elapsed: " + ntime.ToString() + " sec";
		gpuiScript.HideControls ();
		Time.timeScale = 0.0f;
		// Unlocks the next level only when the finished level is the highest unlocked one. With
		// LevelOpen 3, finishing level 3 stores 4, and finishing level 2 leaves it at 3.
		if (lvlNo == unLockedLvl) {
			PlayerPrefs.SetInt ("LevelOpen", PlayerPrefs.GetInt ("LevelOpen") + 1);
		}
		try {
			AdsManagerZ.showAdSelectionId();
		} catch {
			
		}
	}
	public void CallFail()
	{
		StartCoroutine (WaitFail ());
	}
	/// <summary>
	/// WaitForSeconds runs on scaled time, so if time is already frozen, Failed is never reached
	/// from here.
	/// </summary>
	IEnumerator WaitFail()
	{
		yield return new WaitForSeconds (1.0f);
		Failed ("Mission Failed");
	}

	public void Failed(string msg)
	{
		// The guard lets only the first ending apply, so a later Failed call after a crash or
		// another failure changes nothing.
		if (!GAMEPLAY_END) {
			GAMEPLAY_END = true;

			Debug.Log ("in Fail");

			mainCamAudio.Stop ();
			mainCamAudio.PlayOneShot (failSound);

			failText.text = msg;
			allPanels.transform.GetChild (1).gameObject.SetActive (true);

			gpuiScript.HideControls ();
			AdsManagerZ.showAdSelectionId ();
			Time.timeScale = 0.0f;
		}
	}

	public void Crashed()
	{
		if (!GAMEPLAY_END) {
			GAMEPLAY_END = true;

			Debug.Log ("in Crash");

			mainCamAudio.Stop ();
			mainCamAudio.PlayOneShot (failSound);

			allPanels.transform.GetChild (5).gameObject.SetActive (true);

			gpuiScript.HideControls ();
			AdsManagerZ.showAdSelectionId ();
			Time.timeScale = 0.0f;
		}
	}

	public void showKey(Vector3 pos)
	{
		// Places the key 0.6 units above the given point before showing it.
		key.transform.position = pos + (Vector3.up * 0.6f);
		key.SetActive (true);
	}

	public  void surrenderW()
	{
		// Schedules Win with no guard of its own, so each call adds another delayed Win.
		Invoke ("Win", 6.0f);
	}

    public void enemyKilledInfo()
    {
        ENEMIES_DEAD++;

        // Uses playerPrefz.getCurrentLevel rather than lvlNo. On level 1 the first kill fails the
        // mission, and on levels 3 and 4 every kill from the threshold onward calls init again.
        // The counter is only compared with totalEnemies in CheckWin.
        if (playerPrefz.getCurrentLevel() == 1 && ENEMIES_DEAD >= 1)
        {
            Failed("You were not supposed to kill any police officer NOW !");
        }

        if (playerPrefz.getCurrentLevel() == 3 && ENEMIES_DEAD >= 3)
        {
            GameObject.Find("CMPKG3").GetComponent<pkgCam3>().init();
        }

		if (playerPrefz.getCurrentLevel () == 4 && ENEMIES_DEAD >= 1) {
			GameObject.Find ("PORTAL").GetComponent<proceed4> ().init ();
		}
	}

    public void NEXTXXX5()
    {
        Win();
    }



	/// <summary>
	/// Rewritten with the result text on every call to END_CHECKPOINTS_LEVEL_COMPLETE.
	/// </summary>
	public static string checkPS = "Your rank is : 2\n\n Level FAILED !";
	public void END_CHECKPOINTS_LEVEL_COMPLETE()
	{
		mainCamAudio.Stop ();
		mainCamAudio.PlayOneShot (winSound);
		gpuiScript.HideControls ();
		// The next button is hidden first and shown again only for rank 1. Time is not frozen
		// here; instead the result camera loses its target.
		E_nextButton.SetActive (false);
		if (rank == 1) {
			E_nextButton.SetActive (true);
			E_textPoints.gameObject.SetActive (true);
			checkPS = "Your rank is : 1\n\n Level PASSED !";
			E_textEnd.text = checkPS;
			PlayerPrefs.SetInt (playerPrefz.CASH, PlayerPrefs.GetInt (playerPrefz.CASH) + 200);
			PlayerPrefs.SetInt ("LevelCash", PlayerPrefs.GetInt ("LevelCash") + 200);
			pointsText.text = "Points Earned: 200";
			if (lvlNo == unLockedLvl) {
				PlayerPrefs.SetInt ("LevelOpen", PlayerPrefs.GetInt ("LevelOpen") + 1);
			}
		}
		else {
			E_textPoints.gameObject.SetActive (false);
			checkPS = "Your rank is : " + rank + "\n\n You Lose !";
			E_textEnd.text = checkPS;
		}
		allPanels.transform.GetChild(4).gameObject.SetActive(true);
		E_mainCamera.GetComponent<VehicleCamera>().target = null;
		try {
			AdsManagerZ.ShowBanner ();
			AdsManagerZ.showInterstitialGpEnd ();
		} catch {
			
		}
	}

	public void evadeTextShow()
	{
		// Level 4 wins immediately. Other levels show the Evade panel, and level 3 also switches
		// its text and enables a child of level3.
		if (playerPrefz.getCurrentLevel () == 4) {
			Win ();
		} else {
			gpuiScript.HideControls ();
			tempPanel = allPanels.transform.Find ("Evade").gameObject;
			if (playerPrefz.getCurrentLevel() == 3) {
				tempPanel.transform.GetChild (0).GetComponent<Text> ().text = "Reach to the safe destination shown in map!";
				GameObject.Find ("level3").transform.GetChild (0).gameObject.SetActive (true);
			}
			iTween.ScaleTo(tempPanel, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.easeOutBounce, "isLocal", true));        
			// The 0.3 second wait in nextEvadeC runs on scaled time, so at 0.1 it lasts about 3
			// real seconds before speed returns to 1.
			Time.timeScale = 0.1f;
			StartCoroutine(nextEvadeC());
		}
	}


	IEnumerator nextEvadeC()
	{
		yield return new WaitForSeconds(0.3f);
		Time.timeScale = 1;
		statics_.objective_complete = true;
		gpuiScript.ShowControls();
		iTween.ScaleTo(tempPanel, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInBounce, "isLocal", true));
	}

	public void GOT_POINT()
	{
		int level = playerPrefz.getCurrentLevel ();
		if (level == 1 && BPwithdraw > 0) {
			Win();
		}

		if (level == 2 && BPwithdraw > 0 ) {
			// Enables the first child of the current level root; level 2 uses child index 1.
			levelObjects.transform.GetChild (level - 1).GetChild (0).gameObject.SetActive (true);
		}
	}
}
