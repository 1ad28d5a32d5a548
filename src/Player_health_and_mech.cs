/*
 * Handles the player character's damage and hand IK. Collisions and triggers are sorted by tag:
 * some deal damage, some spawn sparks, some let light props fall, and water ends the session.
 * HitDamage1 lowers the static currentHealth, updates the health bar, plays a hurt animation and
 * sound, and reports death to GamePlayController.Failed. A shared once flag limits how often
 * damage lands. OnAnimatorIK pins both hands to target transforms while the key is held or on
 * level 5.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class player_health_and_mech : MonoBehaviour
{
	private GameObject gc;
	private GameObject mc;
	private RaycastHit hit;
	private Vector3 right;
	private Vector3 down;
	public static int excavatorOnFire;
	/// <summary>
	/// Static, so other scripts can read it; Start resets it to maxHealth for each new player.
	/// </summary>
	public static int currentHealth = 100;	
	public Image healthBar;	
	int maxHealth = 100;
	public GameObject spark;
	int truckNo;
	public AudioClip crashS;
    float timeInHours;
    float distanceTravelled;
	private bool once;
	private Animator anim;
	private Animator animator;
	/// <summary>
	/// Counts hits so the two hurt animations alternate: the first hit makes it 1 and plays
	/// getDamage2.
	/// </summary>
	int hitInt;

    public Transform rightHandObj;
    public Transform leftHandObj;
	public Transform paraRightHandObj;
	public Transform paraLeftHandObj;
	void Start()
	{
		animator = GetComponent<Animator>();
		currentHealth = maxHealth;
		mc = GameObject.FindGameObjectWithTag ("MainCamera");
		gc = GameObject.FindGameObjectWithTag("GameController");
		// anim belongs to heroStates.player and plays the hurt clips, while animator is this
		// object's own and drives IK.
		anim = heroStates.player.GetComponent<Animator>();
	}
	void Update()
	{		
	}	

	public void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "Lights") {

			// Turning off kinematic hands the prop to physics, so it falls when touched.
			col.gameObject.GetComponent<Rigidbody>().isKinematic = false;
		}
		if (col.gameObject.tag == "lethal") {
			if (!once) {
				// 100 damage equals full health, so one lethal hit kills. WWait clears once after
				// 1 second.
				HitDamage1 (100);
				once = true;
				StartCoroutine (WWait ());
			}
		}
		if (col.gameObject.tag != "Street" && col.gameObject.tag != "PlayerBullet" && col.gameObject.tag != "Grass" && col.gameObject.tag != "digger" && col.gameObject.tag != "Traffic") {
			if (col.transform != transform && col.contacts.Length > 0) {
				for (int i = 0; i < col.contacts.Length; i++) {
					// Only every third contact point spawns a spark, sound and vibration: with 7
					// contacts, contacts 0, 3 and 6 do.
					if (i % 3 == 0 && spark) {
						Instantiate (spark, col.contacts [i].point, Quaternion.identity);
						GetComponent<AudioSource> ().PlayOneShot (crashS);
						Handheld.Vibrate ();	
					}
				}
			}
		}

		if (col.gameObject.tag == "Water")
		{
			// Stops camera follow, then fails the session 0.1 seconds later.
			mc.GetComponent<VehicleCamera>().enabled = false;
			StartCoroutine (Wait2 ()); 
		}
	}

	public void OnTriggerEnter(Collider other1)
	{
		if (other1.gameObject.tag == "Lights") {

			other1.gameObject.GetComponent<Rigidbody>().isKinematic = false;
		}
		// Punch and kick damage shares the once flag with lethal collisions; here it is cleared by
		// waitInvoke after 1.5 seconds, so melee hits land at most about every 1.5 seconds.
		if (other1.gameObject.tag == "enemyPunch" || other1.gameObject.tag == "enemyKick") {
			if (!once) {
				print ("p hit     " + other1.name);
				HitDamage1 (3);
				once = true;
				Invoke ("waitInvoke", 1.5f);
			}
		}
		if (other1.gameObject.tag == "Water") {
		}
	}

	public void OnCollisionExit(Collision col){
		if (col.gameObject.tag != "Street" && col.gameObject.tag != "Passenger" && col.gameObject.tag != "GPlane") {

		}
	}
	IEnumerator Wait2(){
		yield return new WaitForSeconds (0.1f);
		// Failed sets GAMEPLAY_END at once, so the second Failed that CallFail makes one second
		// later returns without effect.
		gc.GetComponent<GamePlayController> ().CallFail ();
		gc.GetComponent<GamePlayController> ().Failed ("You're Drown!\n Start over by pressing the RESTART button");
	}
	void waitInvoke(){
		once = false;
	}
	IEnumerator WWait(){
		yield return new WaitForSeconds (1f);
		once = false;
	}

	public void OnRefreshBtn()
	{	
		// Lifts the player 3 units straight up.
		transform.position = new Vector3 (transform.position.x, transform.position.y + 3, transform.position.z);
	}
	public void HitDamage1(int damage)
	{
		hitInt++;
		if (hitInt % 2 == 0) {
			anim.Play ("getDamage1");
		} else {
			anim.Play ("getDamage2");
		}
		// Health is not clamped: 2 minus 3 gives -1, and the bar is then forced to 0 below.
		currentHealth -= damage;	
		healthBar.fillAmount = (float)currentHealth / maxHealth;

		// The clip is swapped only on entering state 6, so further hits in that state keep the
		// current clip.
		if (heroStates.hSTATE != 6) {
			heroStates.hSTATE = 6;
			gameObject.GetComponent<AudioSource> ().clip = heroStates.sm.getClipByName ("heroHurt");      
		}
		// Starts the sound only when it is not already playing, so rapid hits do not restart it.
		if (!gameObject.GetComponent<AudioSource> ().isPlaying) {
			gameObject.GetComponent<AudioSource> ().Play ();
		}
			
		if (currentHealth <= 0) {
			healthBar.fillAmount = 0;
			// Runs on every hit at or below zero, but the guard in Failed lets only the first one
			// end the session.
			GameObject.FindWithTag ("GameController").GetComponent<GamePlayController> ().Failed ("Player is dead!\n Start over by pressing the RESTART button");	
			if (transform.tag == "PlayerCar") {
			}
		}
	}

	/// <summary>
	/// When both conditions hold, the level 5 targets are set last and override the key targets.
	/// </summary>
	void OnAnimatorIK(int layerIndex) {
		if (GamePlayController.gotKey) {
			animator.SetIKPositionWeight (AvatarIKGoal.RightHand, 1);
			animator.SetIKRotationWeight (AvatarIKGoal.RightHand, 1);

			animator.SetIKPositionWeight (AvatarIKGoal.LeftHand, 1);
			animator.SetIKRotationWeight (AvatarIKGoal.LeftHand, 1);

			animator.SetIKPosition (AvatarIKGoal.RightHand, rightHandObj.position);
			animator.SetIKRotation (AvatarIKGoal.RightHand, rightHandObj.rotation);

			animator.SetIKPosition (AvatarIKGoal.LeftHand, leftHandObj.position);
			animator.SetIKRotation (AvatarIKGoal.LeftHand, leftHandObj.rotation);
		}
		if (playerPrefz.getCurrentLevel () == 5) {
			animator.SetIKPositionWeight (AvatarIKGoal.RightHand, 1);
			animator.SetIKRotationWeight (AvatarIKGoal.RightHand, 1);

			animator.SetIKPositionWeight (AvatarIKGoal.LeftHand, 1);
			animator.SetIKRotationWeight (AvatarIKGoal.LeftHand, 1);

			animator.SetIKPosition (AvatarIKGoal.RightHand, paraRightHandObj.position);
			animator.SetIKRotation (AvatarIKGoal.RightHand, paraRightHandObj.rotation);

			animator.SetIKPosition (AvatarIKGoal.LeftHand, paraLeftHandObj.position);
			animator.SetIKRotation (AvatarIKGoal.LeftHand, paraLeftHandObj.rotation);
		}
	}
}
