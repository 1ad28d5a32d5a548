/*
 * Extends the simple controller for a rig holding several character models. Start keeps only the
 * model chosen by currentPlayer active and gives its Animator to both movement and IK. Scripted
 * actions clear canPlayNative so base movement stops, and carEnter slides the character while a
 * door swings open and shut.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CnControls;
using UnityEngine.SceneManagement;

public class player_multiples : player_controller_simple {
	public GameObject[] LIST;
	public bool oforOptional;
	public int currentPlayer = 1;
	public Transform o_dest;
	public GameObject o_door;

	// Use this for initialization
	void Start () {
		changePlayer ();
	}

	void changePlayer()
	{
		// currentPlayer is 1-based: with currentPlayer 2, LIST[1] is used and every other entry is
		// deactivated. If that entry is missing, anim keeps its inspector value.
		if (LIST [currentPlayer - 1]) {
			anim = LIST [currentPlayer - 1].GetComponent<Animator> ();
		} else {
			print ("exception : not found any character!");
		}
		GetComponent<GenericIks> ().setAnim (anim);
		for (int i = 0; i < LIST.Length; i++) {
			if (currentPlayer - 1 == i) {
				continue;
			}
			LIST [i].SetActive (false);
		}
	}

	public void PLAY_A(string abc)
	{
		canPlayNative = false;
		anim.Play (abc);
	}

	public void card ()
	{
		canPlayNative = false;
		anim.Play ("card");
	}
	// Update is called once per frame
	void Update () {

	}

	public void carEnter()
	{
		canPlayNative = false;
		// Disabling the CharacterController lets the Translate calls below move the transform
		// directly.
		GetComponent<CharacterController> ().enabled = false;
		anim.Play ("carEnter");
		StartCoroutine (carE ());
	}
	IEnumerator carE()
	{
		iTween.RotateTo (o_door, iTween.Hash ("y", 60f, "time", 1f, "easetype", iTween.EaseType.linear, "isLocal", true));
		iTween.RotateTo (o_door, iTween.Hash ("y", 0f, "time", 1f, "delay", 2f, "easetype", iTween.EaseType.linear, "isLocal", true));

		// Fifty waits of 0.025 s give about 1.25 s of sliding, each step moving right by 2 × that
		// frame's deltaTime. Meanwhile the door turns to 60° over 1 s and back to 0° after a 2 s
		// delay.
		for (int i = 0; i < 50; i++) {
			yield return new WaitForSeconds (0.025f);
			transform.Translate (Vector3.right * Time.deltaTime * 2f);
		}
		yield return new WaitUntil (() => anim.GetCurrentAnimatorStateInfo (0).IsName ("carEnter") && anim.GetCurrentAnimatorStateInfo (0).normalizedTime >= 1f);
		print ("hgae");
	}
}
