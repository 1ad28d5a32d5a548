/*
 * Homing projectile: Start finds the object tagged Player and its child named target, then each
 * frame the projectile faces that child and moves forward 120 units per second.
 */
using UnityEngine;

public class hitPlayer : MonoBehaviour
{
    Rigidbody rb;
    public GameObject playerr;
    Transform target;


    public void FindAndTargetPlayer()
    {
        playerr = GameObject.FindGameObjectWithTag("Player");
        if (playerr)
        {
            target = playerr.transform.Find("target");
        }
    }
    void Start()
    {
        FindAndTargetPlayer();
    }

    void Update()
    {
        transform.LookAt(target.transform.position);
        transform.Translate(Vector3.forward * Time.deltaTime * 120);
    }
}
