/*
 * Drives a flying enemy that parents itself under a shared container, flies toward its target,
 * shoots at it from close range, and falls and hides itself once its health image is empty. Each
 * frame, Update measures the distance to the police car and picks one of three paths: die, shoot,
 * or approach. ShootPlayer fires a bullet and restarts the one-second shot timer. After a death,
 * the Wait coroutine asks the game controller to check for a win. Health exists only as the fill
 * amount of generalHealthbar, which "Leg" collisions reduce.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyFlyFightingScript : MonoBehaviour {
	public GameObject spark;
	private GameObject gpc;
	private MapMarker mp;
	public static int enemyDead;
	public GameObject PoliceCar, PlayerRobot;
	private bool isCar, isRobot;
	public float speed ;
	public UnityEngine.UI.Image generalHealthbar;
	private bool isDead;
	float dist;
	public GameObject Robobullet;
	public GameObject RoboFlash;
	public Transform RobobulletSpawn,target;

	private float shootTime = 1f;
	
	// Use this for initialization
	void Start ()
	{
		// Any enemy that is not already under "Fly_Enemy_Pkg" is moved under the first child of
		// "Fly_EPkg", so the scene needs an active object with that name and at least one child.
		if (this.transform.parent)
		{
			if (transform.parent.name == "Fly_Enemy_Pkg")
			{
			}
			else
			{
				transform.parent = GameObject.Find("Fly_EPkg").transform.GetChild(0);
			}
		}
		else
		{
			transform.parent = GameObject.Find("Fly_EPkg").transform.GetChild(0);
		}
		mp = GetComponent<MapMarker> ();
		if (isCar) {
			transform.LookAt (PoliceCar.transform);
		}
		if (isRobot) {
			transform.LookAt (PlayerRobot.transform);
		}
		gpc=GameObject.FindGameObjectWithTag("GameController");
	}
	
	// Update is called once per frame
	void Update () {
		
		dist = Vector3.Distance (PoliceCar.transform.position, transform.position);
		// The isDead flag lets this branch run only once, so ENEMIES_DEAD goes up by exactly one
		// per enemy.
		if (generalHealthbar.fillAmount <= 0f && (isDead == false)) {
			isDead = true;
			// Gravity, a huge mass and zero drag make the body drop straight down instead of
			// drifting.
			GetComponent<Rigidbody> ().useGravity = true;
			GetComponent<Rigidbody> ().mass = 99999f;
			GetComponent<Rigidbody> ().drag = 0f;
			GetComponent<Rigidbody> ().angularDrag = 0f;
			speed = 0f;

			GamePlayController.ENEMIES_DEAD++;
			StartCoroutine (Wait ());
		}
		// Within 15 units the timer counts down in real seconds, so at 60 fps a shot fires about
		// every 60 frames, and ShootPlayer sets the timer back to 1.
		if (dist <= 15f && isDead == false) {
			shootTime -= Time.deltaTime;
			if (shootTime <= 0f) {
				ShootPlayer ();
				if (RoboFlash) {
					RoboFlash.SetActive (false);
				}
			}
	} else if (dist >= 15f && isDead == false) {
			transform.LookAt (target);
			// The vertical gap chooses the move. A gap above 1.5 rises at 5 units/s, a gap below
			// -1.5 sinks, and anything else flies forward at 10 units/s along the facing set by
			// LookAt. Example: target at y 10, enemy at y 7 gives placeY 3, so the enemy rises.
			float placeY = target.position.y - transform.position.y;
			if (placeY > 1.5f)
			{
transform.Translate (Vector3.up * 5 * Time.deltaTime);
			}
			else if (placeY < -1.5f)
			{
				transform.Translate ((-1f) * (Vector3.up * 5 * Time.deltaTime));
			}
			else
			{
				transform.Translate (Vector3.forward * 10* Time.deltaTime);
			}
		}
	}
	private void ShootPlayer()
	{
		transform.LookAt (target);
		GameObject bulletHandler = Instantiate (Robobullet, RobobulletSpawn.position, RobobulletSpawn.rotation);
		bulletHandler.transform.LookAt (target);
		// The bullet's speed is this enemy's speed field.
		bulletHandler.GetComponent<Rigidbody> ().velocity = bulletHandler.transform.forward * speed;
		if (RoboFlash) {
			RoboFlash.SetActive (true);
		}
		shootTime = 1f;
	}
	void OnCollisionEnter(Collision col) {
		if (col.gameObject.tag == "Leg") {
			// Each hit from a "Leg" object removes a tenth of the bar, so a full bar empties after
			// ten hits.
			generalHealthbar.fillAmount -= 0.1f;
		}
		if (col.transform != this.transform && col.contacts.Length != 0) {   // avoid colliding with itself thus 1st condition
			for (int i = 0; i < col.contacts.Length; i++) {
				Instantiate (spark, col.contacts [i].point, Quaternion.identity);
			}
		}
	}
	void OnTriggerEnter(Collider colli)
	{
	}
	/// <summary>
	/// The two-second wait lets the fall play out before the win check and deactivation.
	/// </summary>
	IEnumerator Wait() {
		yield return new WaitForSeconds(2f);
		gpc.GetComponent<GamePlayController>().CheckWin ();
		this.gameObject.SetActive (false);
	}
}
