/*
 * Moves a character with the joystick. The vertical axis drives it forward or back through
 * CharacterController.SimpleMove, the horizontal axis yaws it, and the size of the vertical input
 * picks idle, walk or run. Clearing canPlayNative stops both the movement and these animation
 * choices, so an animation started elsewhere keeps playing.
 */
using UnityEngine;
using CnControls;

public class player_controller_simple : MonoBehaviour
{
	//animations
	public Animator anim;
	//regulars
	CharacterController charCont;
	[Header("Options:")]
	public bool canRun;
	public float speed_Horizontal = 5f;
	public float speed_Vertical = 5f;
	public bool canPlayNative=true;

	private void Awake ()
	{
		//grabbing components

		charCont = GetComponent<CharacterController> ();
	}

	void Start () {
		print("hellow");

	}

	void FixedUpdate () {
		
		
		Control_Movement ();
	}
	
	void Update1 () {

	}


	//functions start

	void Control_Movement ()
	{
		if (canPlayNative)
		{

			// character movement
			charCont.SimpleMove (transform.forward * CnInputManager.GetAxis ("Vertical") * speed_Vertical);
			// character rotations
			if (CnInputManager.GetAxis ("Horizontal") != 0) {

				// The turn adds axis × speed_Horizontal degrees of yaw each physics step.
				gameObject.transform.localRotation = Quaternion.Euler (transform.localEulerAngles + Vector3.up * CnInputManager.GetAxis ("Horizontal") * speed_Horizontal);

			}
			checKANIMS_basic();
		}




	}

	/// <summary>
	/// With canRun off, strong input is capped at walk. Above 0.5 plays run only when canRun is
	/// set; above 0.1 walks; otherwise idle.
	/// </summary>
	void checKANIMS_basic()
	{
		if (Mathf.Abs (CnInputManager.GetAxis ("Vertical")) > 0.5f) {
			if(canRun)
            {
				anim.Play("run");
            }
            else
            {
				anim.Play("walk");
			}

		} else if(Mathf.Abs(CnInputManager.GetAxis("Vertical"))>0.1f) {
			anim.Play ("walk");
		}else {
			anim.Play("idle");
		}
	}




}
