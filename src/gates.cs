using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class gates : MonoBehaviour
{
    public bool far1;
    /// <summary>
    /// Entering a far gate widens the view distance gradually; entering a near gate cuts it
    /// straight to 80.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            if (far1)
            {
                StartCoroutine(fadeTo1000());
            }
            else
            {
                // Stops any gate's widening still running so it cannot push the clip plane back out
                // after the cut.
                foreach (gates g in FindObjectsOfType<gates>()) g.StopAllCoroutines();
                Camera.main.farClipPlane = 80;
            }
            
        }
    }
    private void OnTriggerExit(Collider other)
    {
    }
    IEnumerator fadeTo1000()
    {
        for(int i = 0; i < 200; i++)
        {
            yield return new WaitForSeconds(0.025f);
            // 4.3 a tick; over 200 ticks that adds 860 units across 5 seconds.
            Camera.main.farClipPlane += 4.3f;
        }
    }
}
