/*
 * Works as a key pickup whose box collider turns on five seconds after start. When a "Player"
 * collider then enters, the pickup sets gotKey, calls surrenderW on GameController and hides
 * itself.
 */
using UnityEngine;

public class pickup : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke ("on1", 5f);
	}
	void on1()
	{
		GetComponent<BoxCollider> ().enabled = true;
	}
	private void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player") {
			GamePlayController.gotKey= true;
			GameObject.Find ("GameController").GetComponent<GamePlayController> ().surrenderW ();
			this.gameObject.SetActive (false);
		}
	}
}
