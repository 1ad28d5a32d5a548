/*
 * Switches the on-screen control sets between modes and runs a full-screen fade. Awake clears the
 * start flag and GamePlayController's two control flags, ShowControls turns on only the set at
 * playerMode - 1 and sets all three flags, and FADE_IN_FADE_OUT runs a coroutine that raises the
 * fade image's alpha and lowers it again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Shows the on-screen control set of the current playerMode: 1 robot, 2 car, 3 parachute.
/// </summary>
public class GamePlayUIController : MonoBehaviour {

	public static GamePlayUIController instance;
	public static int playerMode = 1;
	public static bool isStart;

	// One set a mode, in playerMode order.
	public GameObject[] controls;
	public Image fadeImage;
	public float fadeTime = 0.5f;

	void Awake () {
		instance = this;
		isStart = false;
		GamePlayController.PRO_CONTROL = false;
		GamePlayController.AI_CONTROL = false;
	}

	public void ShowControls (int mode) {
		playerMode = mode;
		ShowControls ();
	}

	public void ShowControls () {
		for (int i = 0; i < controls.Length; i++) {
			controls [i].SetActive (i == playerMode - 1);
		}
		isStart = true;
		GamePlayController.PRO_CONTROL = true;
		GamePlayController.AI_CONTROL = true;
	}

	public void HideControls () {
		foreach (GameObject set in controls) {
			set.SetActive (false);
		}
	}

	public void FADE_IN_FADE_OUT () {
		StartCoroutine (fade ());
	}

	IEnumerator fade () {
		fadeImage.gameObject.SetActive (true);
		for (float t = 0; t < 2 * fadeTime; t += Time.deltaTime) {
			Color c = fadeImage.color;
			// Alpha rises linearly to 1 at t = fadeTime and falls back to 0 at twice that; with
			// fadeTime 0.5, t = 0.25 gives 1 - 0.25/0.5 = 0.5.
			c.a = 1 - Mathf.Abs (t - fadeTime) / fadeTime;
			fadeImage.color = c;
			yield return null;
		}
		fadeImage.gameObject.SetActive (false);
	}
}
