/*
 * Tracks the player's damage from collisions and triggers, shows it on a health bar, and hands
 * failure to the GamePlayController found by tag. Start resets the shared health and finds the
 * camera and controller objects. OnCollisionEnter and OnTriggerEnter filter by tag, call Hit, and
 * start WWait, which clears the once flag a second later. Contact with Water turns off the
 * camera's VehicleCamera and, through Wait2, fails the level after 0.1 seconds. Update only
 * refreshes the bar from health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HurdleDetection : MonoBehaviour {
    int maxHealth = 100;
    /// <summary>
    /// Static, so it is shared by every instance; Start resets it to maxHealth each time the
    /// component starts.
    /// </summary>
    public static int health = 100;
    GameObject gc;
    GameObject mc;
    RaycastHit hit;
    public static int excavatorOnFire;
    public Image healthBar;
    public GameObject spark;
    Vector3 right;
    Vector3 down;
    int truckNo;
    public AudioClip crashS;

    float timeInHours;
    float distanceTravelled;

    bool once;
    void Start() {
        health = maxHealth;
        mc = GameObject.FindGameObjectWithTag("MainCamera");
        gc = GameObject.FindGameObjectWithTag("GameController");
    }

    // Update is called once per frame
    void Update() {
        Image img = GetComponent<Image>();

        right = transform.TransformDirection(Vector3.right);
        Debug.DrawRay(transform.position + (transform.right), right * 1, Color.red);
        // The ray starts one unit to the object's right and reaches 5 units further; hit is filled
        // only when the cast returns true.
        if (Physics.Raycast(transform.position + (transform.right), right, out hit, 5)) {
            if (hit.collider.tag == "SideCol") {
            }
        }
        else {
        }

        // Cast to float before dividing, otherwise integer division would give 0 for any health
        // below maxHealth; for example, 60 / 100 gives 0.6.
        healthBar.fillAmount = ((float)health / maxHealth);
    }
    public void OnCollisionEnter(Collision col) {
        if (col.gameObject.tag == "Lights") {
            col.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }

        if (col.gameObject.tag != "Street" && col.gameObject.tag != "PlayerBullet" &&
        col.gameObject.tag != "Grass" && col.gameObject.tag != "digger" &&
        col.gameObject.tag != "Traffic") {
            if (col.transform != transform) {
                if (col.contacts.Length != 0) {
                    for (int i = 0; i < col.contacts.Length; i++) {
                        // Spawns a spark, plays crashS and vibrates only on contacts 0, 3, 6 and
                        // so on, so seven contacts give three sparks.
                        if (i % 3 == 0) {
                            Instantiate(spark, col.contacts[i].point, Quaternion.identity);
                            GetComponent<AudioSource>().PlayOneShot(crashS);
                        Handheld.Vibrate();
                        }
                    }
                }
            }
            if (!once) {
                Hit(2);
                once = true;
            }
            StartCoroutine(WWait());
        }

        // Water is not among the excluded tags above, so a water hit also costs health before the
        // fail sequence starts.
        if (col.gameObject.tag == "Water") {
            mc.GetComponent<VehicleCamera>().enabled = false;
            StartCoroutine(Wait2());
        }
    }

    public void OnTriggerEnter(Collider other1) {
        if (other1.gameObject.tag == "Lights") {
            other1.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }

        // Every trigger other than the two enemy tags deals damage, including Water and Lights.
        if (other1.gameObject.tag != "enemyPunch" &&
        other1.gameObject.tag != "enemyKick") {
            if (!once) {
                Hit(2);
                once = true;
            }
            StartCoroutine(WWait());
        }

        if (other1.gameObject.tag == "Water") {
            mc.GetComponent<VehicleCamera>().enabled = false;
            StartCoroutine(Wait2());
        }

    }

    public void OnCollisionExit(Collision col) {
        if (col.gameObject.tag != "Street" && col.gameObject.tag != "Passenger" &&
            col.gameObject.tag != "GPlane") {
        }
    }
    IEnumerator Wait2() {
        yield return new WaitForSeconds(0.1f);
        gc.GetComponent<GamePlayController>().CallFail();
        gc.GetComponent<GamePlayController>().Failed("You're Drown!\n Start over by pressing the RESTART button");
    }

    IEnumerator WWait() {
        yield return new WaitForSeconds(1);
        once = false;
    }
    public void OnRefreshBtn() {
        transform.position = new Vector3(transform.position.x,
            transform.position.y + 3f,
            transform.position.z);
    }

    public void Hit(int damage) {
        health -= damage;
        once = false;
        // Failed is called on every Hit that leaves health at or below zero, not only the first;
        // at 2 damage per hit, full health lasts 50 hits.
        if (health <= 0) {
            GameObject.FindWithTag("GameController").GetComponent<GamePlayController>().Failed
                ("Plane Robot Bike is critically damaged!\n Start over by pressing the RESTART button");

            if (transform.tag == "PlayerCar") {
            }
        }
    }
}
