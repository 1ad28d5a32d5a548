/*
 * Fires a projectile from spawnPoint while Z is held, limited by a cooldown. delay grows by
 * reloadSpeed per second and is clamped to maxDelay; a shot needs it at maxDelay and resets it to
 * 0.
 */
using UnityEngine;
using ControlFreak2;

public class weaponController : MonoBehaviour
{
    public GameObject projectile;
    [Space(10)]
    public float delay;
    public float maxDelay;
    public float reloadSpeed;
    public float velocity;
    [Space(10)]
    public Transform spawnPoint;
    // Use this for initialization
    void Start()
    {
        delay = maxDelay;
    }

    // Update is called once per frame
    void Update()
    {
        // For example, maxDelay 1 and reloadSpeed 2 refill the cooldown in about 0.5 seconds.
        delay += Time.deltaTime * reloadSpeed;
        if (CF2Input.GetKey(KeyCode.Z) && delay >= maxDelay)
        {
            delay = 0;
            GameObject g = Instantiate(projectile, spawnPoint.position, spawnPoint.rotation);
            g.GetComponent<Rigidbody>().AddForce((spawnPoint.forward) * velocity, ForceMode.Impulse);
            // Each projectile is destroyed five seconds after firing, whether or not it hit
            // anything.
            Destroy(g, 5);
        }
        delay = Mathf.Clamp(delay, 0, maxDelay);
    }
}
