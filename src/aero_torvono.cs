/*
 * Flies a craft forward at a speed set by a throttle slider and steers it with the joystick axes.
 * The throttle also drives the camera's field of view, drop and tilt, and the engine sound's
 * volume and pitch.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CnControls;

public class aero_torvono : MonoBehaviour {
	public Slider throttle;
	public float speed_Vertical=1;
	public float speed_Horizontal=1;
	public float speed_=10;
	public Camera aero_camera;
	AudioSource audio;
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void FixedUpdate () {

		ApplyThrottle ();
		Control_Movement ();
	}

	void ApplyThrottle()
	{
		// Inside FixedUpdate, Time.deltaTime is the fixed step. With throttle 0.5 and speed_ 10
		// the speed is 10 × 0.51 = 5.1 units per second; the 0.01 keeps the craft moving at zero
		// throttle.
		transform.Translate (Vector3.forward * Time.deltaTime * (speed_* (0.01f + throttle.value)));
		// At throttle 0.5 this gives FOV 72.5, a camera 4 units down and pitched -5°, volume 0.7
		// and pitch 1.1.
		aero_camera.fieldOfView = 59 + 27 * throttle.value;
		aero_camera.transform.localPosition = Vector3.up * ( - 8 * throttle.value);
		aero_camera.transform.localEulerAngles = Vector3.right*( - 10 * throttle.value);

		audio.volume = 0.4f + 0.6f * throttle.value;
		audio.pitch = 0.8f + 0.6f * throttle.value;
	}

	void Control_Movement ()
	{
		if (CnInputManager.GetAxis ("Vertical") != 0) {
			// Adding to the current Euler angles every physics step turns the craft by axis ×
			// speed degrees per step.
			gameObject.transform.localRotation = Quaternion.Euler (transform.localEulerAngles + Vector3.right * CnInputManager.GetAxis ("Vertical") * speed_Vertical);

		}
		if (CnInputManager.GetAxis ("Horizontal") != 0) {
				
			gameObject.transform.localRotation = Quaternion.Euler (transform.localEulerAngles + Vector3.up * CnInputManager.GetAxis ("Horizontal") * speed_Horizontal);

		}


	}
}
