/*
 * Breakable prop: each trigger hit from a collider named col_k or tagged punch takes one point
 * from currentHealth, which Start sets to totalHealth. At zero, the prop spawns pref1 at its own
 * pose, plays its AudioSource clip at its position and deactivates itself. With ch1 set, the
 * spawned copy also takes this object's local scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class propHealth : MonoBehaviour
{
    public int totalHealth = 10;
    /// <summary>
    /// Start overwrites this with totalHealth, so 100 applies only before Start runs.
    /// </summary>
    int currentHealth = 100;
    public GameObject pref1;
    public bool ch1, firstttt;
    // Start is called before the first frame update
    void Start()
    {
        currentHealth = totalHealth;
    }
    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "col_k" || other.tag == "punch")
        {
            currentHealth--;
            // With totalHealth at 10, the tenth hit breaks the prop; with a setting of zero or
            // less, the first hit does.
            if (currentHealth <= 0)
            {
                if (ch1) Dest2(); else Dest1();
            }
        }
    }

    public void Dest1()
    {
        Instantiate(pref1, gameObject.transform.position, gameObject.transform.rotation);

        if (gameObject.GetComponent<AudioSource>())
        {
            // Played from a source of its own, as deactivating this object stops its own source.
            AudioSource.PlayClipAtPoint(gameObject.GetComponent<AudioSource>().clip, transform.position, gameObject.GetComponent<AudioSource>().volume);
        }
        gameObject.SetActive(false);
    }
    void Dest2()
    {
        GameObject temp = Instantiate(pref1, gameObject.transform.position, gameObject.transform.rotation);
        temp.transform.localScale = gameObject.transform.localScale;
        if (gameObject.GetComponent<AudioSource>())
        {
            AudioSource.PlayClipAtPoint(gameObject.GetComponent<AudioSource>().clip, transform.position, gameObject.GetComponent<AudioSource>().volume);
        }
        gameObject.SetActive(false);
    }
}
