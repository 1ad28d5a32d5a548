/*
 * While the static shooting flag is set, pins this avatar's left hand to leftHandObj's position
 * and rotation; the flag is shared by every instance.
 */
using UnityEngine;


public class shootIk : MonoBehaviour
{
	//animation
	Animator animator;

	public static bool shooting;

	public Transform leftHandObj;

	// Use this for initialization
	void Start ()
	{
		animator = GetComponent<Animator> ();
	}

	void Update1 ()
	{

	}

	/// <summary>
	/// Unity calls this only for Animator layers with IK Pass enabled.
	/// </summary>
	void OnAnimatorIK(int layerIndex)
    {

		if (shooting)
		{
			animator.SetIKPositionWeight (AvatarIKGoal.LeftHand, 1f);
			animator.SetIKRotationWeight (AvatarIKGoal.LeftHand, 1f);
			animator.SetIKPosition (AvatarIKGoal.LeftHand, leftHandObj.position);
			animator.SetIKRotation (AvatarIKGoal.LeftHand, leftHandObj.rotation);

		}
	}

}
