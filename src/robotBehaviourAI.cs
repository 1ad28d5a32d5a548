/*
 * Runs an enemy robot that always targets statics_.protaganistTarget. Beyond distance1 it stops
 * attacking and, if follow is set, walks there with its NavMeshAgent; within distance1 it halts
 * and queues gunfire toward the target. Firing uses the gunner_ child and animator layer 3, and
 * stopFiring also cancels shots still queued by Invoke. dead ends all of this: isDead makes
 * FixedUpdate skip both branches, the gun is frozen and disabled, and the death animation plays on
 * layer 4. Melee and rocket moves sit behind the busy and oneRocket gates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
public class robotBehaviourAI : MonoBehaviour
{
    public Animator anim;

    //..linerenderer componenet...
    private LineRenderer lr;
    //SCRIPT FILES
    private gunner_ gunScript;
    private rocket_ rocketScript;
    public NavMeshAgent navAgent;

    /// <summary>
    /// Private and set only by dead, so once true it stays true.
    /// </summary>
    private bool isDead;
    private Vector3 desiredVector;
    public Quaternion desiredRotation;
    RaycastHit rya;
    /// <summary>
    /// World-unit distance separating chasing from attacking.
    /// </summary>
    public float distance1;
    public bool follow;
    bool atk;

    public bool attacking;
    public LayerMask abc;
    public Transform currentTarget;
    public GameObject crossHair;

    public float someValue = 1;
    private bool oneRocket;
    public float timeAfterOneRocket = 1;
    public Material mat_1;
    GameObject newGoRot;

    private bool busy;

    void Start()
    {
        navAgent = GetComponent<NavMeshAgent>();
        gunScript = gameObject.GetComponentInChildren<gunner_>();
        rocketScript = gameObject.GetComponentInChildren<rocket_>();
        anim = gameObject.GetComponentInChildren<Animator>();
        anim.SetLayerWeight(3, 0);
        // Speed 2 starts the walk animation before the first distance check.
        anim.SetFloat("Speed", 2);
    }
    /* Commands */
    //FIRING...
    public void firing()
    {
        anim.SetLayerWeight(3, 1);
        anim.applyRootMotion = false;

        // currentTarget is reassigned from statics_.protaganistTarget every step, so it is set
        // whenever a queued firing runs.
        lookTowards1(currentTarget);


        gunScript.currentIt = true;
        gunScript.currentTarget = currentTarget;
        gunScript.Shoot();
    }
    //UNFIRING...
    public void stopFiring()
    {
        // Without this cancel, shots queued while in range would still fire after the robot leaves
        // range or dies.
        CancelInvoke("firing");
        gunScript.stopShooting();
        anim.SetBool("gunPlay", false);
        anim.SetLayerWeight(3, 0);
        anim.applyRootMotion = true;
    }
    //LOOKING AND TARGETING...
    private void FixedUpdate()
    {

        float dist = Vector3.Distance(transform.position, statics_.protaganistTarget.position);
        // This overrides any other target each step, so the enemy only ever aims at the
        // protagonist.
        currentTarget = statics_.protaganistTarget;

        if (!isDead)
        {
            if (dist > distance1)
            { //far attack...
                if (follow)
                {
                    // While following, the destination is refreshed to the protagonist's current
                    // position every step.
                    navAgent.Resume();
                    navAgent.SetDestination(statics_.protaganistTarget.position);
                }

                // Runs every step out of range, so stopFiring and its CancelInvoke repeat each
                // step.
                stopAttackAI();
            }
            else
            {//attack...
                attackAI();
                // The agent stops after the attack is queued, so the robot stands still while in
                // range.
                navAgent.Stop();
            }
        }
    }

    private void attackAI()
    {
        if (!atk)
        {
            atk = true;
        }
        if (!isDead)
        {

            // Schedules firing one second ahead on every fixed step in range. Shots start a second
            // after contact; stopFiring drops the calls still queued.
            Invoke("firing", 1f);
        }
    }
    private void stopAttackAI()
    {
        if (atk)
        {
            atk = false;
        }
        if (!isDead)
        {
            // Speed 2 shows walking while following, and 0 idles in place.
            if (follow)
            {
                anim.SetFloat("Speed", 2);
            }
            else
            {
                anim.SetFloat("Speed", 0);
            }

            stopFiring();
        }

    }
    private void getTarget()
    {
        // Takes the first collider within 16 units on abc as target and puts crossHair at its
        // screen point; the empty catch absorbs any error in the block, such as indexing an empty
        // result.
        Collider[] cols = Physics.OverlapSphere(transform.position, 16, abc);
        try
        {

            if (cols[0])
            {
                lr.SetPosition(0, transform.position);
                lr.SetPosition(1, cols[0].transform.position);
                currentTarget = cols[0].transform;
                Vector2 p1 = RectTransformUtility.WorldToScreenPoint(Camera.main, currentTarget.position);
                crossHair.transform.position = new Vector3(p1.x, p1.y, 0);
            }
        }
        catch
        {

        }
    }

    void projectRocket()
    {
        if (!oneRocket)
        {
            oneRocket = true;
            Invoke("oneRocketFalse", timeAfterOneRocket);
            rocketScript.Shoot();
        }

    }
    void oneRocketFalse()
    {
        oneRocket = false;
    }
    private void lookTowards(Transform target)
    {
        desiredVector = new Vector3(target.position.x - transform.position.x, transform.position.y, target.position.z - transform.position.z);
        desiredRotation = Quaternion.LookRotation(desiredVector);
        desiredRotation.x = 0;
        desiredRotation.z = 0;


        gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, desiredRotation, someValue);
    }
    private void lookTowards1(Transform target)
    {
        if (!newGoRot)
        {
            newGoRot = new GameObject("newGoROT");
        }

        newGoRot.transform.position = gameObject.transform.position + Vector3.up;
        newGoRot.transform.LookAt(currentTarget);
        desiredRotation = newGoRot.transform.localRotation;
        desiredRotation.x = 0;
        desiredRotation.z = 0;

        gameObject.transform.localRotation = Quaternion.Lerp(gameObject.transform.localRotation, desiredRotation, someValue);

    }
    public void punch()
    {
        if (!busy)
        {
            busy = true;
            // a is 1 or 2, since integer Random.Range excludes its upper bound.
            int a = Random.Range(1, 3);
            anim.Play("punch" + a);
            commonAbc();
        }
    }
    public void kick()
    {
        if (!busy)
        {
            busy = true;
            int a = Random.Range(1, 3);
            anim.Play("kick" + a);
            commonAbc();
        }
    }
    void commonAbc()
    {
        StopCoroutine(ABC());
        StartCoroutine(ABC());
    }
    IEnumerator ABC()
    {
        yield return new WaitForSeconds(0.1f);
        // busy clears near the end of layer 4's current state, allowing the next melee move.
        yield return new WaitUntil(() => anim.GetCurrentAnimatorStateInfo(4).normalizedTime >= 0.98f);
        busy = false;
    }
    //dead function to stop firing...
    public void dead()
    {
        gunScript.freeze = true;
        isDead = true;
        navAgent.Stop();
        stopFiring();
        // Layer 4 is raised to full weight so the "dead" state played on it shows.
        anim.SetLayerWeight(4, 1);
        anim.Play("dead");
        gunScript.enabled = false;
        //disable tage gameobject...
        gameObject.transform.Find("enemyTrig").gameObject.SetActive(false);
    }
}
