/*
 * Controls a ground robot enemy that follows whichever player form is active, either the robot or
 * the police car. Within 50 units it shoots once per second. Farther away it calls swapToVehicle
 * on its parent roboEnemyStates, unless reversing is blocked. Health is the fill of roboHealthbar,
 * which decreaseByOneHit and "Leg" collisions reduce. At zero the robot plays "death", raises the
 * shared kill counters once, and two seconds later triggers a win check and deactivates itself.
 * Start requires the parent to carry roboEnemyStates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyRobotScript : MonoBehaviour {
	public GameObject spark;
	private GameObject gpc;
	private MapMarker mp;
	public static int enemyDead,RoboDeadAchivement;
	public GameObject PoliceCar, PlayerRobot;
	private bool isCar, isRobot,isFly;
	public float speed ;
	public UnityEngine.UI.Image roboHealthbar;
	private Animator anim;
	private bool isDead;
	float dist;
	public GameObject Robobullet;
	public GameObject RoboFlash;
	public Transform RobobulletSpawn,target,target_CENTER;

    public roboEnemyStates parentScript;

	private float shootTime = 1f;

	/// <summary>
	/// Damage depends on the parent's type. A bike loses 0.2 per hit (five hits), a car loses 0.14
	/// (eight hits, because seven leave 0.02), and any other type loses 0.055 (nineteen hits).
	/// </summary>
	public void decreaseByOneHit()
	{
        
        if(this.parentScript.type==roboEnemyStates.TYPES.bike)
		roboHealthbar.fillAmount -= 0.2f;
		else if (this.parentScript.type == roboEnemyStates.TYPES.car)
		roboHealthbar.fillAmount -= 0.14f;
		else
		roboHealthbar.fillAmount -= 0.055f;
		
	}
	
	// Use this for initialization
	void Start ()
	{
        parentScript = transform.parent.GetComponent<roboEnemyStates>();
        mp = GetComponent<MapMarker> ();
		anim = GetComponent<Animator> ();
		if (isCar) {
			transform.LookAt (PoliceCar.transform);
		}
		if (isRobot) {
			transform.LookAt (PlayerRobot.transform);
		}
		gpc=GameObject.FindGameObjectWithTag("GameController");
	}

    void dist500()
    {
        dist = 500f;
    }
	
	// Update is called once per frame
	void Update () {
		// The isCar and isRobot flags were set at the end of the previous Update, so dist and
		// target follow last frame's active form.
		if (isCar) {
			dist = Vector3.Distance (PoliceCar.transform.position, transform.position);
            target =PoliceCar.transform.Find("center");
		} else if (isRobot) {
			dist = Vector3.Distance (PlayerRobot.transform.position, transform.position);
            target = PlayerRobot.transform.Find("center");
		}
        else
        {
            // When neither form is active, a call is queued every frame that sets dist to 500
            // after two seconds. That puts dist outside the 50-unit shooting range.
            Invoke("dist500", 2f);
        }
		if (roboHealthbar.fillAmount <= 0f) {
			if (isDead == false) {
				isDead = true;
				anim.Play ("death");
				// Death also switches on the first child object.
				transform.GetChild (0).gameObject.SetActive (true);
				speed = 0f;
parentScript.mp.isActive=false;
				GamePlayController.ENEMIES_DEAD++;
				enemyDead++;
				RoboDeadAchivement++;
				StartCoroutine (Wait ());
			}
		} else if (isDead == false) {
			// Within range, the parent's hm is paused, and the one-second timer paces shots.
			if (dist <= 50f) {
                parentScript.hm.Pause();
				shootTime -= Time.deltaTime;
				if (shootTime <= 0f) {
					ShootPlayer ();
					if (RoboFlash) {
						RoboFlash.SetActive (false);
					}

				}
			}
			else if(GamePlayController.cannotReverse==false)
{
parentScript.swapToVehicle();
}
else
{
parentScript.hm.Pause();
}
		}
		
		if (PlayerRobot.activeSelf) {
			isRobot = true;
			isCar = false;
		} else if (PoliceCar.activeSelf) {
			isCar = true;
			isRobot = false;
		} else
		{
			isCar=false;
			isRobot=false;
		}
	}

	private void ShootPlayer()
	{
		transform.LookAt (target);
		anim.Play ("shoot");
		// The bullet's velocity is this robot's speed field along the aim toward target.
		GameObject bulletHandler = Instantiate (Robobullet, RobobulletSpawn.position, RobobulletSpawn.rotation);
		bulletHandler.transform.LookAt (target);
		bulletHandler.GetComponent<Rigidbody> ().velocity = bulletHandler.transform.forward * speed;
		if (RoboFlash) {
			RoboFlash.SetActive (true);
		}
		shootTime = 1f;
		Debug.Log ("IN SHOOT PALYER");
	}

	void OnCollisionEnter(Collision col) {
		if (col.gameObject.tag == "Leg") {
			roboHealthbar.fillAmount -= 0.1f;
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
	IEnumerator Wait() {
		yield return new WaitForSeconds(2f);
		gpc.GetComponent<GamePlayController>().CheckWin ();
		this.gameObject.SetActive (false);
	}
}
