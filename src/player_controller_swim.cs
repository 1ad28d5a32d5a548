/*
 * Tracks the swimming player's health and contact reactions. Lethal objects and enemy punch or
 * kick triggers call HitDamage1. Contacts with most tags spawn sparks with sound and vibration.
 * Touching water disables the vehicle camera and fails the level. Health is the static
 * currentHealth, reset to 100 in Start and mirrored into healthBar. A once flag gives a short
 * window without further damage after each hit. OnAnimatorIK pins hands and feet to assigned
 * targets while doNow is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class player_controller_swim : MonoBehaviour 
{

	int maxHealth = 100;
/// <summary>
/// Static, so every instance shares one value.
/// </summary>
public static int currentHealth=100;
	GameObject gc, mc;

	RaycastHit hit;
	Vector3 right, down;

	public static int excavatorOnFire = 0;

	public Image healthBar;
	public GameObject spark;
	private int truckNo;
	public AudioClip crashS;
	float timeInHours;
	float distanceTravelled;
	bool once;

	Animator anim;
    Animator animator;
    int hitInt;

    public Transform leftHandIK,rightHandIK,leftFootIK,rightFootIK;
    public bool doNow;

	// Use this for initialization
	void Start () {
        animator = GetComponent<Animator>();
		currentHealth = maxHealth;
		mc = GameObject.FindGameObjectWithTag ("MainCamera");
		gc = GameObject.FindGameObjectWithTag ("GameController");
		// anim is the Animator on heroStates.player, separate from animator on this object, so
		// heroStates.Awake must already have found the player.
		anim = heroStates.player.GetComponent<Animator> ();
    }
	
	// Update is called once per frame
	void Update () {
	}
	public void OnCollisionEnter (Collision col)
	{
		if (col.gameObject.tag == "Lights") {
			col.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		}
	    if (col.gameObject.tag == "lethal")
	    {
		    // once blocks more lethal damage for one second through WWait. Enemy punch and kick
		    // hits use a 1.5 s window through waitInvoke.
		    if (once == false) {
			    HitDamage1 (100);
				once = true;
				StartCoroutine(WWait());
			}
	    }
		

		// Any contact except these tags makes sparks.
		if((col.gameObject.tag!="Street")&&(col.gameObject.tag!="PlayerBullet")&&(col.gameObject.tag!="Grass")&&(col.gameObject.tag!="digger") &&(col.gameObject.tag!="Traffic"))
		{
			if (col.transform != this.transform && col.contacts.Length != 0) {   // avoid colliding with itself thus 1st condition
				for (int i = 0; i < col.contacts.Length; i++) {
					// Only every third contact point makes effects. Five contacts give sparks,
					// crash sound and vibration at points 0 and 3 only.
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
			// The camera stops at once, and the failure is reported 0.1 s later by Wait2.
			mc.GetComponent<VehicleCamera> ().enabled = false;
			StartCoroutine (Wait2 ());
		}
	}
	public void OnTriggerEnter(Collider other1)
	{
		if (other1.gameObject.tag == "Lights") {
			other1.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		}
		if ((other1.gameObject.tag == "enemyPunch") || (other1.gameObject.tag == "enemyKick")) {
			if (once == false) {
				print("p hit     " +other1.name) ;				
				HitDamage1 (3);
				once = true;
				Invoke ("waitInvoke", 1.5f);
			}
		}
		if (other1.gameObject.tag == "Water") {
		} 

	}
	public void OnCollisionExit(Collision col)
	{
		if ((col.gameObject.tag != "Street") && (col.gameObject.tag != "Passenger") && (col.gameObject.tag != "GPlane"))
		{
		}
	}
	IEnumerator Wait2() {
		yield return new WaitForSeconds(0.1f);

		gc.GetComponent<GamePlayController> ().CallFail ();
		gc.GetComponent<GamePlayController> ().Failed ("You're Drown!\n Start over by pressing the RESTART button");
	}
	void waitInvoke()
	{
		once = false;
	}
	IEnumerator WWait() {
		yield return new WaitForSeconds(1f);
		once = false;

	}
	public void OnRefreshBtn()
	{
		
		// Lifts the player 3 units straight up.
		transform.position = new Vector3(transform.position.x, transform.position.y+3f, transform.position.z);
	}

	public void HitDamage1(int damage) {
		// Hits alternate animations: the first hit (hitInt 1) plays getDamage2, the second plays
		// getDamage1.
		hitInt++;
		if(hitInt%2==0)
		{
			anim.Play ("getDamage1");
		}
		else
		{
			anim.Play ("getDamage2");
		}
		currentHealth -= damage;
		// The fill is health divided by 100. A 3-point hit from full gives 0.97, and a lethal 100
		// takes full health to zero.
		healthBar.fillAmount = (float)currentHealth / maxHealth;

		// The hurt clip is assigned only on entering state 6. Playback starts only if the source
		// is idle, so rapid hits do not restart the sound.
		if (heroStates.hSTATE != 6) {
			heroStates.hSTATE = 6;
			this.gameObject.GetComponent<AudioSource> ().clip = heroStates.sm.getClipByName ("heroHurt");
		}
		if (this.gameObject.GetComponent<AudioSource> ().isPlaying == false) 
			{
			this.gameObject.GetComponent<AudioSource> ().Play ();
			}
		// At zero or below, the bar is clamped to 0 and the game controller shows the death
		// message.
		if (currentHealth<=0) {
			healthBar.fillAmount = 0;
			GameObject.FindWithTag ("GameController").GetComponent<GamePlayController> ().Failed ("Player is dead!\n Start over by pressing the RESTART button");
			if(transform.tag=="PlayerCar")
			{
			}
		}
	}

    void OnAnimatorIK(int layerIndex)
    {
        
        // Each limb with an assigned target gets full weight for both position and rotation,
        // overriding the animation. Limbs without a target keep their animated pose.
        if (doNow)
        {
            if (leftHandIK)
            {
                animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
                animator.SetIKPosition(AvatarIKGoal.LeftHand, leftHandIK.position);
                animator.SetIKRotation(AvatarIKGoal.LeftHand, leftHandIK.rotation);
            }
            if(rightHandIK)
            {
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandIK.position);
                animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandIK.rotation);
            }
            if (leftFootIK)
            {
                animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.LeftFoot, 1);
                animator.SetIKPosition(AvatarIKGoal.LeftFoot, leftFootIK.position);
                animator.SetIKRotation(AvatarIKGoal.LeftFoot, leftFootIK.rotation);
            }
            if(rightFootIK)
            {
                animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.RightFoot, 1);
                animator.SetIKPosition(AvatarIKGoal.RightFoot, rightFootIK.position);
                animator.SetIKRotation(AvatarIKGoal.RightFoot, rightFootIK.rotation);
            }
           
        }
    }
}
