/*
 * Drives the player robot from on-screen buttons. Each physics step it refreshes its target, fires
 * the child gunner_ while "b1" is held and stops it otherwise, and plays a punch or kick on "b2"
 * or "b3". Targeting takes the first collider from a sphere overlap on the abc layers, draws a
 * line to it, and moves the crossHair and the "trin"-tagged UI rects to show the lock. While
 * firing, root motion and MoveBehaviour are off and the robot turns toward the target; stopFiring
 * restores them. Melee moves share a busy flag that a coroutine clears near the end of the
 * animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class robotBehaviour : MonoBehaviour
{
    public Animator anim;

    public bool attacking;
    //.. linerenderer componenet...
    private LineRenderer lr;

    private MoveBehaviour mb_char;
    //SCRIPT FILES
    private gunner_ gunScript;
    private rocket_ rocketScript;

    public GameObject[] listRT;

    private Vector3 desiredVector;
    public Quaternion desiredRotation;
    RaycastHit rya;

    public LayerMask abc;
    public Transform currentTarget;
    public GameObject crossHair;

    /// <summary>
    /// Gate that limits the sphere overlap to once per second; cGC clears it through Invoke.
    /// </summary>
    private bool cannotGetCols;
    //target enemies...
    Collider[] cols;

    public float someValue = 1;
    private bool oneRocket;
    public float timeAfterOneRocket = 1;
    public Material mat_1;
    GameObject newGoRot;

    private bool busy;

    void Start()
    {
        gunScript = gameObject.GetComponentInChildren<gunner_>();
        rocketScript = gameObject.GetComponentInChildren<rocket_>();
        lr = GetComponent<LineRenderer>();
        anim = gameObject.GetComponentInChildren<Animator>();
        mb_char = GetComponent<MoveBehaviour>();
        // Layer 3 carries the shooting pose; weight 0 hides it until firing raises it to 1.
        anim.SetLayerWeight(3, 0);
        lr.useWorldSpace = true;
        lr.widthMultiplier = 0.1f;
        // Collected once at start, so rects given this tag later are not moved.
        listRT = GameObject.FindGameObjectsWithTag("trin");
    }
    /* Commands */
    //FIRING...
    public void firing()
    {
        anim.SetLayerWeight(3, 1);
        anim.applyRootMotion = false;
        // Turning off MoveBehaviour and root motion keeps the robot in place while it shoots and
        // turns.
        mb_char.enabled = false;
        if (currentTarget)
        {
            lookTowards1(currentTarget);
        }

        gunScript.currentIt = true;
        gunScript.currentTarget = currentTarget;
        gunScript.Shoot();
    }
    //UNFIRING...
    public void stopFiring()
    {
        gunScript.stopShooting();
        anim.SetBool("gunPlay", false);
        anim.SetLayerWeight(3, 0);
        anim.applyRootMotion = true;
        mb_char.enabled = true;
    }
    //LOOKING AND TARGETING...
    private void FixedUpdate()
    {

        if (Physics.Raycast(transform.position + Vector3.up, transform.forward, out rya, Mathf.Infinity, 11))
        {
        }
        // Targeting runs before the buttons so firing aims at this step's target.
        getTarget();

        if (CnControls.CnInputManager.GetButton("b1"))
        {
            firing();
        }
        else
        {
            // stopFiring runs on every step the button is up, so anything it does must tolerate
            // repeating.
            stopFiring();
        }
        if (CnControls.CnInputManager.GetButton("b2"))
        {
            punch();
        }
        if (CnControls.CnInputManager.GetButton("b3"))
        {
            kick();
        }
    }
    void cGC()
    {
        cannotGetCols = false;
    }
    private void getTarget()
    {
        // The flag starts false, so cols is filled on the first step before it is read below.
        if (!cannotGetCols)
        {
            cannotGetCols = true;

            cols = Physics.OverlapSphere(transform.position, 23, abc);
            Invoke("cGC", 1);
        }
        // The rects drop to y -90 whenever there is no target, including the step a new one is
        // found; the loop below then moves them 5% toward -25, e.g. -90 becomes -86.75 on that
        // same step.
        if (cols.Length == 0 || !(currentTarget))
        {
            currentTarget = null;
            crossHair.SetActive(false);
            for (int i = 0; i < listRT.Length; i++)
            {
                listRT[i].GetComponent<RectTransform>().localPosition = Vector3.up * -90;
            }
        }
        try
        {
            // With an empty cols this index throws and the empty catch ends the method, leaving
            // the crosshair hidden by the block above.
            if (cols[0])
            {
                lr.SetPosition(0, transform.position);
                lr.SetPosition(1, cols[0].transform.position);

                if (cols[0].GetComponent<health_script>())
                {
                    // Only cols[0] is considered; if it is dead there is no target even when other
                    // colliders in range are alive.
                    if (!cols[0].GetComponent<health_script>().isDead)
                    {
                        currentTarget = cols[0].transform;
                    }
                    else
                    {
                        currentTarget = null;
                    }
                }
                else
                {
                    currentTarget = cols[0].transform;
                }
                if (currentTarget)
                {
                    crossHair.SetActive(true);
                    Vector2 p1 = RectTransformUtility.WorldToScreenPoint(Camera.main, currentTarget.position);
                    // A Lerp factor of 0.2 moves the crosshair a fifth of the remaining screen
                    // distance per step, so it trails a moving target.
                    crossHair.transform.position = Vector3.Lerp(crossHair.transform.position, new Vector3(p1.x, p1.y, 0), 0.2f);

                    for (int i = 0; i < listRT.Length; i++)
                    {
                        listRT[i].GetComponent<RectTransform>().localPosition = Vector3.Lerp(listRT[i].GetComponent<RectTransform>().localPosition, Vector3.up * -25, 0.05f);
                    }
                }

            }
            else
            {
                crossHair.SetActive(false);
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
            // Allows one rocket per timeAfterOneRocket seconds; oneRocketFalse reopens the gate.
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
        // Zeroing the x and z components leaves, once Quaternion.Lerp normalizes the result, a
        // turn about the vertical axis only.
        desiredRotation.x = 0;
        desiredRotation.z = 0;


        gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, desiredRotation, someValue);
    }
    private void lookTowards1(Transform target)
    {
        // The helper object is created once and reused, and it exists only to compute LookAt from
        // one unit above the robot.
        if (!newGoRot)
        {
            newGoRot = new GameObject("newGoROT");
        }

        newGoRot.transform.position = gameObject.transform.position + Vector3.up;
        newGoRot.transform.LookAt(currentTarget);
        desiredRotation = newGoRot.transform.localRotation;
        desiredRotation.x = 0;
        desiredRotation.z = 0;

        // With someValue at its default of 1 the Lerp returns desiredRotation and the robot snaps;
        // values below 1 turn it part way each call.
        gameObject.transform.localRotation = Quaternion.Lerp(gameObject.transform.localRotation, desiredRotation, someValue);

    }
    public void punch()
    {
        if (!busy)
        {
            busy = true;
            // Integer Random.Range excludes the upper bound, so a is 1 or 2 and the state played
            // is "punch1" or "punch2".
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
        // The short wait gives the animator time to switch to the new state before its time on
        // layer 4 is read.
        yield return new WaitForSeconds(0.1f);
        // busy clears once layer 4's current state reaches 98% of its length, so a new punch or
        // kick can start just before the old one ends.
        yield return new WaitUntil(() => anim.GetCurrentAnimatorStateInfo(4).normalizedTime >= 0.98f);
        busy = false;
    }
}
