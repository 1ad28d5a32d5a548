/*
 * Runs one level's score, cash and hostage counts, and loads the next scene in the background.
 * increaseScore counts each kill up to scoresToWin. The call that reaches it, with no win or game
 * over yet, marks the level finished, unlocks nextPrefsString, adds the level's cash to the stored
 * total and starts inGameUiManager's delayed win panel. loadLevel starts an async load that Update
 * polls through handleLoading. When the load is ready, activateScene runs after delay or on the
 * continue button, as loadingType says.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class gameManager : MonoBehaviour {

	public static gameManager instance;
	public enum type{autoDelayed,onButton}
	public enum score{scorebased,free}
	public score scoreType;
	public int scores;
	public int scoresToWin;
	public Text scoreText;

	[Space(10)]
	[Header ("Loading Area:")]
	public type loadingType;
	public AsyncOperation async;
	public GameObject loadingPanel;
	[Space(5)]
	public Image loadingBar;
	public Text progressText;
	[Space(5)]
	public bool loadCompleted;
	public bool isLoading;
	public float delay;
	[Space(5)]
	public Button loadingButton;
	public string sceneName;
	[Space(10)]
	public string playerprefsString;
	public string nextPrefsString;

	[Space(10)]
	public Text numberOfKills;
	public Text cashEarned;
	public Text totalCash;
	public Text HoverCashText;
	public Text numberOfHostagesText;
	public Text totalHostagesText;
	public int totalCashEarned;
	public int numberOfHostagesFreed;
	public int CashReward = 500;
	[Space(10)]
	public float delayBetweenWin = 5f;
	private void Awake(){

		instance = this;
		if (scoreText) {
			scoreText.text = scores + " / " + scoresToWin;
		}
		// The key is only written when it is absent, so a level already stored as finished stays
		// finished.
		if (!PlayerPrefs.HasKey (playerprefsString)) {
			PlayerPrefs.SetString (playerprefsString, "unfinished");
			PlayerPrefs.Save ();
		}
		// The continue button stays hidden until handleLoading finds the load ready.
		if (loadingType == type.onButton) {
			loadingButton.gameObject.SetActive (false);
		}
    }
	private void Update () {
		handleLoading ();
	}
   
	/// <summary>
	/// Does nothing until loadLevel has set isLoading, and stops once loadCompleted is set, so the
	/// ready branch runs once per load.
	/// </summary>
	void handleLoading(){
		if (isLoading && !loadCompleted) {

			// With activation held back, Unity's progress stops at 0.9, so adding 0.1 lets the bar
			// reach full. For example, progress 0.45 gives a fill of 0.55 and the text 55.
			loadingBar.fillAmount = async.progress + 0.1f;
			progressText.text = ((async.progress + 0.1f) * 100).ToString ("##");
			
				if (async.progress >= 0.9f) {
					loadCompleted = true;
					switch (loadingType) {
					
					case type.autoDelayed:
					
						// Invoke counts scaled time, so delay stretches if timeScale is lowered.
						Invoke ("activateScene", delay);
						break;
					
					case type.onButton:
						loadingButton.gameObject.SetActive (true);
						loadingButton.onClick.AddListener (() => {
							activateScene ();
						});
						{
							print ("Loading is finished and continue button is enabled.");
						}
						break;

					}
				}		
				
		}
	}
	/// <summary>
	/// async is null until this runs, so activateScene relies on a load having been started here.
	/// </summary>
	public void loadLevel(){
		
		isLoading = true;
		loadingPanel.SetActive (isLoading);
		async = Application.LoadLevelAsync (sceneName);
		// Held back so that the delay or the continue button decides when the scene becomes active.
		async.allowSceneActivation = false;
		{
			print("Loading " + sceneName + "Level...");
		}

	}
	public void activateScene(){

		async.allowSceneActivation = true;

	}
	public void increaseScore(){

		if (scoreType == score.scorebased) {
			// Kills past scoresToWin earn no cash and leave scores capped.
			if (scores < scoresToWin) {
				scores++;
				totalCashEarned += CashReward;
				HoverCashText.text = "Cash: " + totalCashEarned.ToString ();
				cashEarned.text = totalCashEarned.ToString ();
			}
			numberOfKills.text = scores.ToString ();

			// The gameOver check stops a win after a loss, and the win check stops a second win
			// from paying totalCashEarned into the stored cash again.
			if (scores >= scoresToWin && !inGameUiManager.instance.gameOver && !inGameUiManager.instance.win) {
                inGameUiManager.instance.win = true;
                StartCoroutine (inGameUiManager.instance.showWinPanel (true, "Mission Accomplished!", delayBetweenWin));
                PlayerPrefs.SetString (playerprefsString, "finished");
				PlayerPrefs.SetString (nextPrefsString, "unlocked");
				PlayerPrefs.Save ();
				// The level's earnings go into the coin store kept across levels. Example: 1000
				// stored plus 3 kills at 500 gives 2500.
				int cash = PlayerPrefs.GetInt (playerPrefz.CASH);
				cash += totalCashEarned;
				PlayerPrefs.SetInt (playerPrefz.CASH, cash);
				totalCash.text = cash.ToString ();
				modActivator.instance.saveProgress ();
			}

			if (scoreText) {
				scoreText.text = scores + " / " + scoresToWin;
			}
		}

	}
	/// <summary>
	/// Counts a freed hostage without touching scores or cash, and only in scorebased mode when
	/// trackHostages is true. The hostage texts are switched on by the first such call.
	/// </summary>
	public void increaseScore(bool trackHostages){

		if (scoreType == score.scorebased && trackHostages) {
			numberOfHostagesFreed++;
			if (numberOfHostagesText) {
				if (!numberOfHostagesText.gameObject.activeSelf) {
					numberOfHostagesText.gameObject.SetActive (true);
				}
				numberOfHostagesText.text = numberOfHostagesFreed.ToString ();
			}
			if (totalHostagesText && !totalHostagesText.gameObject.activeSelf) {
				totalHostagesText.gameObject.SetActive (true);
			}
		}

	}
}
