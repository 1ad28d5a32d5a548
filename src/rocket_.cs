/*
 * Fires pooled projectiles from spawnPoint at a fixed interval. Shoot starts one repeating
 * coroutine that calls firee every time1 seconds until stopShooting clears continueShooting. firee
 * takes a bullet from torvonoPoolManager, resets and aims it, sets its speed, and shows it 0.09
 * seconds later via visBullet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class rocket_ : MonoBehaviour
{
    public bool currentIt;
    public Transform currentTarget;
    public bulletType bType;
    public  Transform spawnPoint;
    public float time1;
    public float speed;
    torvonoPoolManager pooler;
    BallLauncher RocketLauncher;

    public bool continueShooting;
    GameObject presentB;
    public enum bulletType
    {
        def, type1, type2
    }
    void Start()
    {
        pooler = FindObjectOfType<torvonoPoolManager>();
    }
    public void Shoot()
    {
        // Calls made while already shooting do nothing, so only one loop runs even if Shoot is
        // called every step.
        if (!continueShooting)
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
       
        if (currentIt)
        {

        }
        while (true)
        {
            // The wait comes first, so the first shot comes time1 seconds after Shoot, and a stop
            // is only seen when the current wait ends.
            yield return new WaitForSeconds(time1);
            if (!continueShooting)
            {
                break;
            }
            firee();
        }
    }

    void firee()
    {
        GameObject bullet = pooler.getBullet();
        // Clearing velocity first drops any motion left from the bullet's last use in the pool.
        bullet.GetComponent<Rigidbody>().velocity = Vector3.zero;
        bullet.transform.position = spawnPoint.transform.position;
        bullet.transform.rotation = spawnPoint.transform.rotation;
        if (currentTarget && currentIt)
        {
            bullet.transform.LookAt(currentTarget);
        }
        bullet.GetComponent<bullet_off>().speedF = speed;
        bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * speed;
        // presentB holds only the latest bullet, so visBullet shows whichever bullet was fired
        // last.
        presentB = bullet;
        Invoke("visBullet", 0.09f);
    }
    public void visBullet()
    {
        presentB.SetActive(true);
    }

    void Update123()
    {
    }
}
