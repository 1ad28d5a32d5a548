/*
 * Drives the in-level panels: objective, pause, win, lose and game over, each with its sound,
 * message and ad calls. The show methods follow the same steps: play a clip if one is set, request
 * an interstitial, set the win or gameOver flag that gameManager reads, fill the panel's text,
 * show the panel, set cfPanel to the opposite state, then pass the value to the custom icon ads.
 * The coroutine overloads wait first in real time and are started with StartCoroutine. Pausing
 * lowers Time.timeScale, and Awake and the restart and main menu buttons set it back to 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

public class inGameUiManager : MonoBehaviour {

	public static inGameUiManager instance;

	public GameObject pausePanel;

	public GameObject gameOverPanel;

	public GameObject losePanel;

	public GameObject winPanel;

	public GameObject objectivePanel;
	[Space(10)]
	public GameObject cfPanel;
	[Space(10)]
	public bool paused;

	public bool gameOver;

	public bool gameStarted;

	public bool win;
	[Space(10)]
	public AudioClip winClip;

	public AudioClip loseClip;

	public AudioClip gameOverClip;

	public AudioClip objectiveClip;

	public AudioSource aSource;
	[TextArea(5,10)]
	public string objectiveDescription;

	public Text objectiveText;
	[TextArea(5,10)]
	public string winMessage;

	public Text winText;
	[TextArea(5,10)]
	public string loseMessage;

	public Text loseText;

	[TextArea(5,10)]
	public string gameoverMessage;

	public Text gameoverText;

	public bool useLegacyObjectivePanel;

	private void Awake(){
	
		// timeScale is global and outlives scene loads, so a level entered from a paused state
		// would start nearly frozen without this reset.
		Time.timeScale = 1;
		instance = this;
		// Reuses an AudioSource already on the object, or adds one, so the PlayOneShot calls below
		// have a source.
		aSource = GetComponent <AudioSource> () ? GetComponent <AudioSource> () : gameObject.AddComponent <AudioSource> ();
	}

	private void Start(){
		// With the legacy panel the level opens on the objective, which also leaves gameStarted
		// false.
		if (useLegacyObjectivePanel) {
			showObjectivePanel (true);
			objectiveText.text = objectiveDescription;
		}

		customAds.instance.showCustomIconAds (false);
	}

	private void Update(){
		if (ControlFreak2.CF2Input.GetKeyUp (KeyCode.P)) {

			// Toggles by the panel's active state rather than by the paused flag.
			showPausePanel (!pausePanel.activeSelf);

		}
	}
	/// <summary>
	/// Shows or hides the panel at once with gameoverMessage. A value of false hides it, clears
	/// gameOver and brings cfPanel back.
	/// </summary>
	public void showGameOverPanel(bool value){
		adsController.instance.showInterstitial();
		if (gameOverClip) {
			aSource.PlayOneShot (gameOverClip);
        }
        gameOver = value;
		gameoverText.text = gameoverMessage;
		gameOverPanel.SetActive (value);
		cfPanel.SetActive (!value);
		{
			print ("Game over panel called.");
		}
		customAds.instance.showCustomIconAds (value);
	}

	public IEnumerator showGameOverPanel(bool value,float delay){
		// WaitForSecondsRealtime ignores timeScale, so the wait still ends while the game is
		// paused at 0.001.
		yield return new WaitForSecondsRealtime (delay);
		adsController.instance.showInterstitial();

		if (gameOverClip) {
			aSource.PlayOneShot (gameOverClip);
		}
		gameOver = value;
		gameoverText.text = gameoverMessage;
		gameOverPanel.SetActive (value);
		cfPanel.SetActive (!value);
		{
			print ("Game over panel called.");
		}
		customAds.instance.showCustomIconAds (value);
    }
	/// <summary>
	/// Same as above, but message is shown in place of gameoverMessage, and the field itself is
	/// left unchanged.
	/// </summary>
	public IEnumerator showGameOverPanel(bool value,string message,float delay){

		yield return new WaitForSecondsRealtime (delay);
		adsController.instance.showInterstitial();

		if (gameOverClip) {
			aSource.PlayOneShot (gameOverClip);
		}
		gameOver = value;
		gameoverText.text = message;
		gameOverPanel.SetActive (value);
		cfPanel.SetActive (!value);
		{
			print ("Game over panel called.");
		}
		customAds.instance.showCustomIconAds (value);
    }
	public GameObject gameOverPanelRewardedVideo;
	/// <summary>
	/// Uses its own panel and text fields, declared around it, so the ordinary game over panel is
	/// left as it is.
	/// </summary>
	public void showGameOverRewardedVideoPanel(bool value){
		adsController.instance.showInterstitial();
		if (gameOverClip) {
			aSource.PlayOneShot (gameOverClip);
		}
		gameOver = value;
		gameoverTextRewardVideo.text = gameoverMessageRewardVideo;
		gameOverPanelRewardedVideo.SetActive (value);
		cfPanel.SetActive (!value);
		{
			print ("Game over rewarded video panel called.");
		}
		customAds.instance.showCustomIconAds (value);
	}
	[TextArea(5,10)]
	public string gameoverMessageRewardVideo;

	public Text gameoverTextRewardVideo;
	/// <summary>
	/// The lose overloads differ only in whether audio plays, which clip plays and where the text
	/// comes from. All of them set gameOver, not win.
	/// </summary>
	public void showLosePanel(bool value){
		
		if (loseClip) {
			aSource.PlayOneShot (loseClip);
		}
		adsController.instance.showInterstitial();
		gameOver = value;
		loseText.text = loseMessage;
		losePanel.SetActive (value);
		cfPanel.SetActive (!value);
		{
			print ("Lose panel called.");
		}
		customAds.instance.showCustomIconAds (value);
	}
	public void showLosePanel(bool value,bool playAudio){
		if (loseClip && playAudio) {
			aSource.PlayOneShot (loseClip);
		}
		adsController.instance.showInterstitial();
		gameOver = value;
		loseText.text = loseMessage;
		losePanel.SetActive (value);
		cfPanel.SetActive (!value);
		{
			print ("Lose panel called.");
		}
		customAds.instance.showCustomIconAds (value);
	}
	/// <summary>
	/// Plays the passed clip in place of loseClip. With playAudio false, nothing plays.
	/// </summary>
	public void showLosePanel(bool value,bool playAudio,AudioClip clip){
		if (clip && playAudio) {
			aSource.PlayOneShot (clip);
		}
		adsController.instance.showInterstitial();
		gameOver = value;
		loseText.text = loseMessage;
		losePanel.SetActive (value);
		cfPanel.SetActive (!value);
		{
			print ("Lose panel called.");
		}
		customAds.instance.showCustomIconAds (value);
	}
	public void showLosePanel(bool value,string message){
		if (loseClip) {
			aSource.PlayOneShot (loseClip);
		}
		adsController.instance.showInterstitial();
		gameOver = value;
		loseText.text = message;
		losePanel.SetActive (value);
		cfPanel.SetActive (!value);
		{
			print ("Lose panel called.");
		}
		customAds.instance.showCustomIconAds (value);
	}
	public IEnumerator showLosePanel(bool value,string message,float delay){
		yield return new WaitForSecondsRealtime (delay);
		if (loseClip) {
			aSource.PlayOneShot (loseClip);
		}
		adsController.instance.showInterstitial();
		gameOver = value;
		loseText.text = message;
		losePanel.SetActive (value);
		cfPanel.SetActive (!value);
		{
			print ("Lose panel called.");
		}
		customAds.instance.showCustomIconAds (value);
	}
	/// <summary>
	/// Setting win here blocks gameManager's own win path, which checks this flag before paying
	/// out.
	/// </summary>
	public void showWinPanel(bool value){
		adsController.instance.showInterstitial();
		if (winClip) {
			aSource.PlayOneShot (winClip);
		}
		win = value;
		winText.text = winMessage;
		winPanel.SetActive (value);
		cfPanel.SetActive (!value);
		{
			print ("Win panel called.");
		}
		customAds.instance.showCustomIconAds (value);
	}
	public void showWinPanel(bool value,bool playAudio){

		adsController.instance.showInterstitial();
		if (winClip && playAudio) {
			aSource.PlayOneShot (winClip);
		}
		win = value;
		winText.text = winMessage;
		winPanel.SetActive (value);
		cfPanel.SetActive (!value);
		{
			print ("Win panel called.");
		}
		customAds.instance.showCustomIconAds (value);
	}
	public void showWinPanel(bool value,bool playAudio,AudioClip clip){

		adsController.instance.showInterstitial();
		// The passed clip replaces winClip. Nothing plays if it is null.
		if (clip && playAudio) {
			aSource.PlayOneShot (clip);
		}
		win = value;
		winText.text = winMessage;
		winPanel.SetActive (value);
		cfPanel.SetActive (!value);
		{
			print ("Win panel called.");
		}
		customAds.instance.showCustomIconAds (value);
	}

	public void showWinPanel(bool value,string message){
		adsController.instance.showInterstitial();
		if (winClip) {
			aSource.PlayOneShot (winClip);
		}
		win = value;
		winText.text = message;
		winPanel.SetActive (value);
		cfPanel.SetActive (!value);
		{
			print ("Win panel called.");
		}
		customAds.instance.showCustomIconAds (value);
	}
	public IEnumerator showWinPanel(bool value,string message,float delay){
		yield return new WaitForSecondsRealtime (delay);
		adsController.instance.showInterstitial();
		if (winClip) {
			aSource.PlayOneShot (winClip);
		}
		win = value;
		winText.text = message;
		winPanel.SetActive (value);
		cfPanel.SetActive (!value);
		{
			print ("Win panel called.");
		}
		customAds.instance.showCustomIconAds (value);
	}
	/// <summary>
	/// Pausing drops timeScale to 0.001, so scaled time runs a thousand times slower, and unpausing
	/// restores 1. An offer ad is requested on both pause and resume.
	/// </summary>
	public void showPausePanel(bool value){
		pausePanel.SetActive (value);
		paused = value;
		StartAppAd.instance.showOfferAd ();
		customAds.instance.showCustomIconAds (value);
		if (value) {
			
			Time.timeScale = 0.001f;

		} else {

			Time.timeScale = 1;

		}
		cfPanel.SetActive (!value);
		{
			print ("Pause panel called.");
		}
	}
	/// <summary>
	/// gameStarted is the inverse of value, so hiding the objective panel marks the game as
	/// started.
	/// </summary>
	public void showObjectivePanel(bool value){

		if (objectiveClip) {
			aSource.PlayOneShot (objectiveClip);
		}
		gameStarted = !value;
		objectivePanel.SetActive (value);
		cfPanel.SetActive (!value);
		{
			print ("Objective panel called.");
		}
		customAds.instance.showCustomIconAds (value);
	}
	/// <summary>
	/// Skips the interstitial when no ads controller instance exists, then reloads the current
	/// scene by its build index at normal time.
	/// </summary>
	public void restartButton(){

		if (adsController.instance) {
			
			adsController.instance.showInterstitial ();
		}
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);

    }

	/// <summary>
	/// Resets timeScale before leaving, since it would otherwise carry into the menu scene.
	/// </summary>
	public void mainmenuButton(){

		Time.timeScale = 1;
		Application.LoadLevel ("mainmenu");

	}
	/// <summary>
	/// Hands the request to adsController; no reward is handled here.
	/// </summary>
	public void watchVideoButton(){
		print ("Watch video is requested.");
		print ("Rewarded Video Called.");
		adsController.instance.showRewardedVideo ();
	}
}
