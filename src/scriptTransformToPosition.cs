/*
 * Copies target's world position onto this object every physics step.
 */
using UnityEngine;

public class scriptTransformToPosition : MonoBehaviour {

	public Transform target;
	
	void FixedUpdate () {
		gameObject.transform.position=target.position;

	}
}
