/*
 * Runs the main menu: it toggles panels, keeps level progress in PlayerPrefs and loads the chosen
 * scene in the background. Awake creates an unfinished key for each listed scene and mod level
 * that lacks one and sets lock states from the stored values. Start then makes the button after
 * each finished scene interactable. loadLevel starts an async load held before activation, and
 * Update tracks it through handleLoading until activateScene lets it finish. setLevel stores a
 * level index only once loadLevel has started.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class mainUi : MonoBehaviour {

	public enum type{autoDelayed,onButton}

	public GameObject mainPanel;

	public GameObject levelSelectionPanel;

	public GameObject modSelection;

	public GameObject subLevelSelection;

	public GameObject exitPanel;

	public GameObject helpPanel;
	[Space(10)]
	[Header ("Loading Area:")]
	public type loadingType;
	public GameObject loadingPanel;
	public Text progressText;
	public Image loadingBar;
	public Button loadingButton;
	public bool isLoading;
	public bool loadCompleted;
	public float delay;
	public AsyncOperation async;
	[Space(10)]
	public string rateUsLinkAndroid = "market://details?id=YOUR_ID";
	public string rateUsLinkIOS;
	[Space(10)]
	public string moreGamesLinkAndroid;
	public string moreGamesLinkIOS;
	[Space(10)]
	public string email;
	public string packageName;
	[Space(10)]
	public List <scenes> totalScenes;
	[Space(10)]
	public List <mod> mods;
	private int currentModIndex;
	public bool removePrefs;

	public string currentLevelString = "Current Level";
	void Awake(){
		Time.timeScale = 1;
		// With removePrefs set, all progress is wiped before the keys are rebuilt, so every level
		// starts over.
		if (removePrefs == true)
		{
			PlayerPrefs.DeleteAll();
		}
		for (int i = 0; i < totalScenes.Count; i++) {

			// A newly created key leaves locked as set in the inspector. An existing key locks the
			// scene unless it is finished.
			if (!PlayerPrefs.HasKey (totalScenes[i].playerprefsString)) {

				PlayerPrefs.SetString (totalScenes[i].playerprefsString, "unfinished");
				PlayerPrefs.Save ();
				{
					print ("String for: " + totalScenes[i].playerprefsString + " has been generated.");
				}
			}

			else if (PlayerPrefs.GetString (totalScenes[i].playerprefsString) == "finished") {
				totalScenes [i].locked = false;
			} else {
				totalScenes [i].locked = true;
			}
		}
		// The chosen mod resets to 0 each time this menu loads.
		PlayerPrefs.SetInt ("mod", 0);
		for (int i = 0; i < mods.Count; i++) {
			for (int j = 0; j < mods[i].levels.Count; j++) {
				if (!PlayerPrefs.HasKey (mods[i].levels[j].playerprefsString)) {
					PlayerPrefs.SetString (mods[i].levels[j].playerprefsString, "unfinished");
					PlayerPrefs.Save ();
					// On a new key, every level after the first is locked and its button disabled.
					// The first level keeps its inspector state.
					if (j > 0) {
						mods[i].levels [j].locked = true;
						mods[i].levels [j].sceneButton.interactable = false;
					}
					{
						print ("String for: " + mods[i].levels[j].playerprefsString + " has been generated.");
					}
				}

				else if (PlayerPrefs.GetString (mods[i].levels[j].playerprefsString) == "finished") {
					mods[i].levels [j].locked = false;
					if ((j + 1) < mods[i].levels.Count) {
						mods[i].levels [j + 1].locked = false;
						mods[i].levels [j + 1].sceneButton.interactable = true;
					}
				}
			}
		}
	}
	void Start(){


		for (int i = 0; i < totalScenes.Count; i++) {

			// Only the button of the scene after a finished one is changed. The first scene's
			// button keeps its inspector state.
			if (PlayerPrefs.GetString (totalScenes[i].playerprefsString) == "finished" && (i + 1) < totalScenes.Count) {
				{
					print ("Index: " + i.ToString () + " unlocked.");
				}
				totalScenes [i + 1].sceneButton.interactable = true;
			}
		}
		adsController.instance.showHideBanner (true);
		customAds.instance.showCustomIconAds (true);
	}
	void Update(){

		handleLoading ();
		// Escape toggles the exit panel, and each toggle requests an interstitial.
		if (ControlFreak2.CF2Input.GetKeyUp (KeyCode.Escape)) {
			
			showExitPanel ();

		}
	}
	public void showLevelSelection(){
		levelSelectionPanel.SetActive (!levelSelectionPanel.activeSelf);
	}
	public void showMainMenu(){
		mainPanel.SetActive (!mainPanel.activeSelf);
	}
	public void showExitPanel(){
		adsController.instance.showInterstitial ();
		exitPanel.SetActive (!exitPanel.activeSelf);
	}
	public void showModSelection(){
		modSelection.SetActive (!modSelection.activeSelf);
	}
	public void showHelpPanel(){
		helpPanel.SetActive (!helpPanel.activeSelf);
	}
	public void showSubLevelSelection(){
		subLevelSelection.SetActive (!subLevelSelection.activeSelf);
	}
	/// <summary>
	/// Opens the given mod's level panel without toggling. An index outside mods throws.
	/// </summary>
	public void showSubLevelSelection(int index){
		adsController.instance.showInterstitial ();
		mods [index].levelPanel.SetActive (true);
	}
	public void quit(){
		Application.Quit ();
	}
	public void showHideCustomIconAds(bool val){
		customAds.instance.showCustomIconAds (val);
	}
	public void showHideCustomInterstitialAds(bool val){
		customAds.instance.showCustomInterstitials(val);
	}

	void handleLoading(){
		if (isLoading && !loadCompleted) {

			// Unlike gameManager, the bar is stretched on x by scale, not filled. For example,
			// progress 0.45 gives an x scale of 0.55 and the text 55%.
			loadingBar.rectTransform.localScale = new Vector3(async.progress + 0.1f, loadingBar.rectTransform.localScale.y, loadingBar.rectTransform.localScale.z);
			progressText.text = ((async.progress + 0.1f) * 100).ToString ("##") + "%";
			
			if (async.progress >= 0.9f) {
				loadCompleted = true;
				switch (loadingType) {
					
				case type.autoDelayed:
					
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
	public void loadLevel(string sceneName){
		
		isLoading = true;
		loadingPanel.SetActive (isLoading);
		async = Application.LoadLevelAsync (sceneName);
		async.allowSceneActivation = false;
		{
			print("Loading " + sceneName + "Level...");
		}
		
	}
	public void activateScene(){
		
		async.allowSceneActivation = true;

	}
	public void setMod(int modIndex){
		PlayerPrefs.SetInt ("mod", modIndex);
		currentModIndex = modIndex;
		{
			print ("Mod Set to: " + mods [modIndex].modName);
		}
	}
	/// <summary>
	/// Returns unless loadLevel has already started. The log line reads currentModIndex, so setMod
	/// should come first for it to name the right level.
	/// </summary>
	public void setLevel(int levelIndex){

		if (!isLoading) {
			return;
		}
		PlayerPrefs.SetInt (currentLevelString, levelIndex);
		{
			print ("Current Level Set To: " + mods [currentModIndex].levels [levelIndex].playerprefsString);
		}
	}
	public void rateGame() {
		{
			Application.OpenURL (rateUsLinkAndroid);
		}
	}

	public void moreGames() {
		{
			Application.OpenURL (moreGamesLinkAndroid);
		}
	}

	/// <summary>
	/// The %0D%0A in the body is an encoded line break, which gives a two-line body, and
	/// packageName becomes the subject.
	/// </summary>
	public void sendFeedback() {
		Application.OpenURL ("mailto:" + email + "?subject=" + packageName + "&body=Email%0D%0ABody");
	}
	[System.Serializable]
	public class scenes{

		public string playerprefsString;

		public Button sceneButton;

		public bool locked;

	}
	[System.Serializable]
	public class mod{

		public string modName;

		public List <level> levels;

		[Space(10)]
		public GameObject levelPanel;

		[System.Serializable]
		public class level{
			
			public string playerprefsString;

			public Button sceneButton;

			public bool locked;
		}
	}
}
