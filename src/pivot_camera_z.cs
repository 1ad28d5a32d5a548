/*
 * Turns this pivot from CnControls axes: yaw builds up freely, pitch is clamped to the min and max
 * vertical angles, and the rotation eases 10% toward its target each physics step.
 */
using UnityEngine;

public class pivot_camera_z : MonoBehaviour {

	public  Camera camera;
	public GameObject hitG;
	RaycastHit hit;

	public float horizontalAimingSpeed=1f;
	public float verticalAimingSpeed=1f;

	public float maxVerticalAngle=60f;
	public float angleH,angleV;
	public float minVerticalAngle;
	// Use this for initialization
	void Start () {

	}
	
	void FixedUpdate () {

		// Speeds are divided by 10, so speed 1 at full tilt adds 0.1 degrees per second.
		angleH += CnControls.CnInputManager.GetAxis ("Horizontal") * horizontalAimingSpeed/10 *Time.deltaTime;

		angleV -= CnControls.CnInputManager.GetAxis ("Vertical") * verticalAimingSpeed/10 *Time.deltaTime;


		angleV = Mathf.Clamp (angleV, minVerticalAngle, maxVerticalAngle);

		transform.localRotation=Quaternion.Lerp(transform.localRotation,Quaternion.Euler(angleV, angleH, 0),0.1f);

	}
}
