/*
 * Controls the player character. FixedUpdate reads the on-screen buttons for weapon toggle, pickup
 * and melee, then moves and turns the character and picks its locomotion animation. Update fires
 * the ray gun. The static ATTACKB flag is the shared lock: each action sets it, movement and
 * button input are ignored while it is set, and a coroutine clears it after a timer or once the
 * animation is far enough along. A shot casts a ray from the main camera, points a visual trail at
 * the hit and later passes the hit object to ObjectsList.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using CnControls;
using UnityEngine.UI;

public class player_controller : MonoBehaviour
{

	//index variable
	bool functional = true;
	public float buttonTime = 1f;
	//WEAPON RELATED
	public enum wea { none, weapon }

	public GameObject shoot_Button;

	[System.Serializable]
	public class laserC
	{
		public GameObject gunInHand;
		public GameObject gunInBack;
	}


	//WEAPON RELATED END
	//animations
	Animator anim;
	//regulars
	CharacterController charCont;
	public laserC laserGun;
	public GameObject TRAIL;
	public Transform GENERATION_POINT;
	public static float FORCE_MULTIPLIER = 1;
	public wea weaponState;
	ObjectsList LIST_C;
	GenericIks G_IKS;
	public float speed_Horizontal = 5f;
	public float speed_Vertical = 5f;
	public GamePlayController mainScript;
	/// <summary>
	/// Static, so it is shared by every player_controller and persists across scene loads until
	/// Start clears it.
	/// </summary>
	static bool ATTACKB;
	public Image erd;

	public bool canFire = true;
	public float canFireTime = 0.15f;
	int cd;

	Vector3 CurrentTarget;
	public Transform GunIk;
	RaycastHit hit;
	public bool PRESENT_;
	public Vector3 PRESENT_TARGET;
	public GameObject cross_Hair;

	/// <summary>
	/// Awake ends with gunVice(false) to start holstered, so the Animator, GenericIks, gun models,
	/// shoot button and crosshair must already be assigned here.
	/// </summary>
	private void Awake()
	{
		//grabbing components

		charCont = GetComponent<CharacterController>();
		LIST_C = GetComponent<ObjectsList>();
		anim = GetComponentInChildren<Animator>();
		G_IKS = GetComponentInChildren<GenericIks>();
		//WEAPON RELATED

		gunVice(false);
	}

	void Start()
	{

		ATTACKB = false;


	}

	void FixedUpdate()
	{
		
		Attack_Func ();
		Control_Movement();


		if (PRESENT_)
			TRAIL.transform.LookAt (PRESENT_TARGET);
        
		// The trail always advances 30 units per second along its forward axis; while a hit point
		// is recorded, it is first turned toward that point every step.
		TRAIL.transform.Translate(Vector3.forward * Time.deltaTime * 30f);
	}
	void Update()
    {
		// GetButtonDown fires once per press, but holding LeftControl calls SHRINK_RAY every
		// frame; canFire limits this to one shot per canFireTime.
		if (CnInputManager.GetButtonDown("b4") || Input.GetKey(KeyCode.LeftControl))
			SHRINK_RAY();
    }



	void Attack_Func()
    { 

		// Buttons are read only while no action holds ATTACKB; b1 toggles the weapon and locks
		// input for buttonTime seconds.
		if (!ATTACKB)
        {
			if (CnInputManager.GetButton("b1"))
			{
				ATTACKB = true;
				gun_refresh();
				StartCoroutine(attackF());
			}
			if (CnInputManager.GetButton("b2"))
			{
				weaponState = wea.none;
				gunVice(false);
				_pickup("pickup");
			}
			if (CnInputManager.GetButton("b3"))
			{
				attackB("attack3");
			}
			
		}
		
	}
	///// some moves
	public void DAMAGE1()
	{
		cd++;
		// Every fifth hit plays the damage animation even mid-action, while other hits play it
		// only when no action is running. For example, cd 5 and 10 always react, but cd 6 during
		// an attack does not.
		if (cd % 5 == 0)
		{
			attackBB("getDamage1");
		}
		else
			if (!ATTACKB)
				attackBB("getDamage1");

	}

	public void attackB(string name)
	{



		ATTACKB = true;
		anim.Play(name);
		// StopAllCoroutines cancels any pending release from an earlier action so it cannot unlock
		// ATTACKB during this one; attackC then clears the lock at 90% of the current state.
		StopAllCoroutines();
		StartCoroutine(attackC(name));
		StartCoroutine(attackD(name));

	}
	public void attackBB(string name)
	{



		ATTACKB = true;
		anim.Play(name);
		StopAllCoroutines();
		StartCoroutine(attackE(name));

	}
	IEnumerator attackC(string currentAnimName)
	{
		yield return new WaitUntil(
			() =>
			anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9f
			);
		ATTACKB = false;

	}
	IEnumerator attackD(string currentAnimName)
	{
		yield return new WaitUntil(
			() =>
			anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.45f
			);
	}
	IEnumerator attackE(string currentAnimName)
	{
		yield return new WaitUntil(
			() =>
			anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9f
			);
		ATTACKB = false;
	}
	IEnumerator attackF()
    {

		yield return new WaitForSeconds(buttonTime);
		ATTACKB = false;
	}
	IEnumerator attackFG()
	{

		yield return new WaitForSeconds(0.3f);
		ATTACKB = false;
	}

	public void _pickup(string name)
	{
		pickupButton.showButton = false;
		// The character is snapped to the pose of the scene object named pick plus the level
		// number, for example pick3 on level 3.
		gameObject.transform.position = GameObject.Find("pick" + playerPrefz.getCurrentLevel()).transform.position;
		gameObject.transform.rotation = GameObject.Find("pick" + playerPrefz.getCurrentLevel()).transform.rotation;
		ATTACKB = true;
		anim.Play(name);
		StopAllCoroutines();
		StartCoroutine(pickup_I_after());


	}
	IEnumerator pickup_I_after()
	{
		// Setup waits until the Animator reaches pickup2. It then initialises the chase, turns off
		// the map marker, hides the picked object a moment later and releases the lock near the
		// end of the clip.
		yield return new WaitUntil(
		   () =>
		   anim.GetCurrentAnimatorStateInfo(0).IsName("pickup2")
		   );
		GameObject pickObj = GameObject.Find("pickObj" + playerPrefz.getCurrentLevel());

		GetComponent<chaseManager>().level_init_ALL();
		pickObj.GetComponent<MapMarker>().isActive = false;
		yield return new WaitForSeconds(0.01f);
		pickObj.SetActive(false);
		mainScript.evadeTextShow();
		yield return new WaitUntil(
			   () =>
			   anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9f
			   );

		ATTACKB = false;
	}

	//movement related
	void Control_Movement()
	{
		if (!ATTACKB)
		{
			
			// With the weapon out the character moves at half speed. SimpleMove takes a velocity
			// and applies gravity itself, so no deltaTime factor is needed.
			if (weaponState == wea.none)
			{
				// character movement
				charCont.SimpleMove(transform.forward * CnInputManager.GetAxis("Vertical") * speed_Vertical);

			}
			else
			{
				// character movement
				charCont.SimpleMove(transform.forward * CnInputManager.GetAxis("Vertical") * speed_Vertical / 2f);

			}
			// character rotations
			if (CnInputManager.GetAxis("Horizontal") != 0)
			{

				// Yaw grows by axis × speed_Horizontal degrees per physics step.
				gameObject.transform.localRotation = Quaternion.Euler(transform.localEulerAngles + Vector3.up * CnInputManager.GetAxis("Horizontal") * speed_Horizontal);

			}

			if (weaponState == wea.none)
			{
				checKANIMS_basic();
			}
			else
			{
				checKANIMS_weapon();
			}
		}

	}

	void checKANIMS_basic()
	{
		// Stick thresholds: above 0.5 runs, above 0.1 walks, otherwise idle; an input of 0.3 gives
		// walk.
		if (Mathf.Abs(CnInputManager.GetAxis("Vertical")) > 0.5f)
		{
			anim.Play("run");
		}
		else if (Mathf.Abs(CnInputManager.GetAxis("Vertical")) > 0.1f)
		{
			anim.Play("walk");
		}
		else
		{
			anim.Play("idle");
		}
	}

	void checKANIMS_weapon()
	{
		if (Mathf.Abs(CnInputManager.GetAxis("Vertical")) > 0.1f)
		{
			anim.Play("walk");
		}
		else
		{
			anim.Play("idle");
		}
	}


		// WEAPON RELATED
	private void SHRINK_RAY()
	{
		if (canFire && (weaponState == wea.weapon))
		{

			canFire = false;
			FIRE_T();
			if (!GameObject.Find("SOUNDS").transform.GetChild(0).GetComponent<AudioSource>().isPlaying)
				GameObject.Find("SOUNDS").transform.GetChild(0).GetComponent<AudioSource>().Play();

			RaycastHit rayHit;
			// The mask 1 << 11 limits the ray to physics layer 11, cast up to 10000 units along
			// the camera's view.
			if (Physics.Raycast(Camera.main.transform.position, Camera.main.transform.forward, out rayHit, 10000f, 1 << 11))
			{
				hit = rayHit;
				print(hit.transform.name);
				CurrentTarget = hit.point;
				PRESENT_ = true;
				PRESENT_TARGET = CurrentTarget;

				// The target is recorded 0.4 s later, letting the trail travel first; hit is
				// reread then, so another hitting shot in between replaces it.
				Invoke("ADDH", 0.4f);
			}
			else
				PRESENT_ = false;
			// The shoot button stays hidden until canFireTRUE runs after canFireTime, which also
			// hides the trail again.
			shoot_Button.SetActive(false);
			Invoke("canFireTRUE", canFireTime);
		}
	}

	void ADDH()
    {
		LIST_C.ADD(hit.collider.gameObject); 
    }

	void FIRE_T()
    {
		TRAIL.transform.position = GENERATION_POINT.position;
		TRAIL.transform.rotation = GENERATION_POINT.rotation;

		Invoke("trueTRAIL", 0.01f);
    }

	void trueTRAIL()
    {
		TRAIL.SetActive(true);
    }

	void canFireTRUE()
    {
		canFire = true;
		TRAIL.SetActive(false);
		shoot_Button.SetActive (true);
	}
	void gun_refresh()//WEAPON RELATED
	{
		if (weaponState == wea.none)
		{
			weaponState = wea.weapon;
			gunVice(true);
		}
		else
		{
			weaponState = wea.none;
			gunVice(false);
		}

	}
	/// <summary>
	/// Keeps every aim-dependent setting together: the aim animation flag, which gun model shows,
	/// hand IK, the shoot button, crosshair, camera FOV (45 aiming, 60 otherwise) and the look
	/// sensitivity in statics_.
	/// </summary>
	void gunVice(bool aiming) // WEAPON RELATED
	{
		anim.SetBool("aim", aiming);
		laserGun.gunInHand.SetActive(aiming);
		laserGun.gunInBack.SetActive(!aiming);
		G_IKS.doNow = aiming;
		shoot_Button.SetActive (aiming);
		cross_Hair.SetActive (aiming);

        if (aiming)
        {
			statics_.crossHair = 2;
			Camera.main.GetComponent<ThirdPersonOrbitCamBasic>().SetFOV(45f);
			statics_.INPUT_X = 2.8f;
			statics_.INPUT_Y = 2f;
		}
        else
        {
			statics_.crossHair = 1;
			Camera.main.GetComponent<ThirdPersonOrbitCamBasic>().SetFOV(60f);
			statics_.INPUT_X = 7.5f;
			statics_.INPUT_Y = 3f;
		}
	}
}
