/*
 * Copies three inspector switches onto every CharacterJoint below this object whenever the
 * component is enabled, in edit mode as well as play mode, and logs each joint's new settings. The
 * joints list is rebuilt from scratch each time, so it reflects the hierarchy only as of the last
 * enable.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class enableProjection : MonoBehaviour
{
    /// <summary>
    /// Filled by getJoints. Any entries set in the inspector are discarded on enable.
    /// </summary>
    public List<CharacterJoint> joints;
    public bool setProjection;
    public bool setCollision;
    public bool setPreprocessing;

    /// <summary>
    /// Each enable gathers joints afresh.
    /// </summary>
    void OnEnable()
    {
        getJoints();
    }

    void getJoints()
    {
        joints.Clear();
        // Without includeInactive, joints on inactive children are skipped. A joint on this object
        // itself is excluded below.
        for (int i = 0; i < GetComponentsInChildren<CharacterJoint>().Length; i++)
        {

            if (GetComponentsInChildren<CharacterJoint>()[i] != null && GetComponentsInChildren<CharacterJoint>()[i] != GetComponent<CharacterJoint>())
            {
                joints.Add(GetComponentsInChildren<CharacterJoint>()[i]);
                // Reads back the joint that was just added at the end of the list.
                CharacterJoint joint = joints[joints.Count - 1];
                joint.enableProjection = setProjection;
                joint.enableCollision = setCollision;
                joint.enablePreprocessing = setPreprocessing;
                if (setProjection)
                {
                    print(joint.name + " Projection is set to true.");
                }
                else
                {
                    print(joint.name + " Projection is set to false.");
                }

                if (setCollision)
                {
                    print(joint.name + " EnableCollisions is set to true.");
                }
                else
                {
                    print(joint.name + " EnableCollisions is set to false.");
                }

                if (setPreprocessing)
                {
                    print(joint.name + " Preprocessing is set to true.");
                }
                else
                {
                    print(joint.name + " Preprocessing is set to false.");
                }
            }
        }
    }
}
