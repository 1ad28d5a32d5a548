/*
 * Fires projectiles repeatedly from spawnPoint while continueShooting holds. Shoot starts a
 * coroutine that waits time1 seconds before each shot. stopShooting ends that loop at its next
 * wake. Each shot fetches an object from the torvonoPoolManager found at Start, places and aims
 * it, sets its velocity, and reveals it 0.09 s later through visBullet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class gunner_ : MonoBehaviour
{
    public enum aiType
    {
        none,
        AI
    }

    public enum bulletType
    {
        def,
        type1,
        type2,
        type3,
        type4,
        type5
    }
    public bool currentIt;
    public Transform currentTarget;
    public Transform spawnPoint;
    public bulletType bType;
    public aiType aType;
    public float time1;
    public float speed;
    public int bulletTypeNumber;
    private torvonoPoolManager pooler;
    public LineRenderer lr;
    public bool freeze;
    public bool continueShooting;
    private GameObject presentB;
    // Start is called before the first frame update
    void Start()
    {
        pooler = FindObjectOfType<torvonoPoolManager>();
    }

    public void Shoot()
    {
        // A second Shoot while already shooting, or while frozen, does nothing, so the firing
        // interval is not restarted.
        if (!continueShooting && !freeze)
        {
            continueShooting = true;
            StopAllCoroutines();
            StartCoroutine(shoot1());
        }
    }

    public void stopShooting()
    {
        continueShooting = false;
    }

    IEnumerator shoot1()
    {
        while (true)
        {
            yield return new WaitForSeconds(time1);
            if (!continueShooting) { break; }
            firee();
        }
    }



    void firee()
    {
        GameObject rokett = pooler.getBullet(bulletTypeNumber);

        // Velocity is zeroed before repositioning and then set along the aimed forward axis, so
        // only speed and aim decide the motion.
        rokett.GetComponent<Rigidbody>().velocity = Vector3.zero;
        rokett.transform.position = spawnPoint.transform.position;
        rokett.transform.rotation = spawnPoint.transform.rotation;
        if (currentTarget && currentIt)
            rokett.transform.LookAt(currentTarget);

        rokett.GetComponent<bullet_off>().speedF = speed;
        rokett.GetComponent<Rigidbody>().velocity = rokett.transform.forward * speed;


        presentB = rokett;
        Invoke("visBullet", .09f);
    }

    public void visBullet()
    {
        presentB.SetActive(true);
    }
    void Update123()
    {

    }
}
