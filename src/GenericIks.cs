/*
 * Pins an animated character's hands, and under one condition its feet, to scene transforms during
 * Unity's IK pass. Unity calls OnAnimatorIK for animator layers that have IK enabled. The method
 * reads each assigned target's current world position and rotation and applies it at full weight.
 * The animator reference must be set, in the inspector or through setAnim, before that pass runs.
 */
using UnityEngine;

public class GenericIks : MonoBehaviour
{
    public Animator animator;

    public Transform leftHandIK;
    public Transform rightHandIK;
    public Transform leftFootIK;
    public Transform rightFootIK;
	public Transform HEAD_IK;
    /// <summary>
    /// Master switch: while false, no IK goal is touched and the animation plays unaltered.
    /// </summary>
    public bool doNow = true;
	public bool MAINPLAYER;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void setAnim(Animator anim1)
    {
        animator = anim1;
    }
    private void changePlayer()
    {
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void OnAnimatorIK(int layerIndex)
    {
        if (doNow)
        {
            if (leftHandIK)
            {
                // Weight 1 lets the goal fully replace the animated hand pose; a target left
                // unassigned leaves that limb to the animation.
                animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
                animator.SetIKPosition(AvatarIKGoal.LeftHand, leftHandIK.position);        
                animator.SetIKRotation(AvatarIKGoal.LeftHand, leftHandIK.rotation);
            }
            if (rightHandIK)
            {
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandIK.position);
                animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandIK.rotation);
            }
			// Feet are pinned only on the object flagged as the main player, and only while
			// swim_controller.STATE equals 3; otherwise the foot goals keep their animated pose.
			if(MAINPLAYER && swim_controller.STATE == 3)
			{
            if (leftFootIK)
            {
                animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.LeftFoot, 1);
                animator.SetIKPosition(AvatarIKGoal.LeftFoot, leftFootIK.position);
                animator.SetIKRotation(AvatarIKGoal.LeftFoot, leftFootIK.rotation);
            }
            if (rightFootIK)
            {
                animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.RightFoot, 1);
                animator.SetIKPosition(AvatarIKGoal.RightFoot, rightFootIK.position);
                animator.SetIKRotation(AvatarIKGoal.RightFoot, rightFootIK.rotation);
            }
			}
        }
    }
}
