/*
 * Disables its object time seconds after Start, or on its first collision, so turret_gun_ can
 * reactivate it from its pool.
 */
using UnityEngine;

public class bullet_off : MonoBehaviour {

	public float time=1,speedF=100f;

	public Transform target;
	public bool wannaFollow;
	// Use this for initialization
	void Start () {
		Invoke ("off1", time);
	}

	void off1()
	{
		gameObject.SetActive (false);
	}

	void FixedUpdate1 () {
		if(wannaFollow)
		{
			transform.Translate(Vector3.MoveTowards(transform.position, target.position, float.PositiveInfinity) * speedF * Time.deltaTime);
			transform.position=Vector3.MoveTowards(transform.position,target.position,speedF*Time.deltaTime);
		}
		else
		{
			transform.Translate(Vector3.forward*speedF*Time.deltaTime);
		}

	}
	/// <summary>
	/// Any collision hides the bullet at once, even before the timer fires.
	/// </summary>
	public void OnCollisionEnter(Collision col)
	{
		gameObject.SetActive(false);
	}
}
