/*
 * Spawns a metaroid copy at the player's position and rotation every 6.8 seconds, with the
 * coroutine restarting itself after each spawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class stonesController : MonoBehaviour
{
    public GameObject metaroid;
    public GameObject player;
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);
        Instantiate(metaroid, player.transform.position, player.transform.rotation);
        yield return new WaitForSeconds(6.7f);
        StopAllCoroutines();
        StartCoroutine(Start());

    }
}
