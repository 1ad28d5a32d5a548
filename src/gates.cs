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
                // Stops any widening still running so it cannot push the clip plane back out after
                // the cut.
                StopAllCoroutines();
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
            // The step grows each tick, 0, 4.3, 8.6 and so on; over 200 ticks that adds 4.3 times
            // 19900, about 85570 units, across 5 seconds.
            Camera.main.farClipPlane += i * 4.3f;
        }
    }
}
