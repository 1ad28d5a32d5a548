/*
 * Marks the air above the water. A swimmer entering this trigger is out of water, and one leaving
 * it is back under. This sets IN_WATER on swim_controller for Player-tagged colliders and on
 * swim_controller_AI for VIL-tagged ones, and those flags decide whether breath drains or refills.
 */
using UnityEngine;

public class above_surface : MonoBehaviour {
    void Start () {
	
	}
    
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // A Player-tagged collider may sit on the swimmer itself or on a child of it, so the
            // parent is checked next.
            if (other.gameObject.GetComponent<swim_controller>()) other.gameObject.GetComponent<swim_controller>().IN_WATER = false;
            else if (other.transform.parent.gameObject.GetComponent<swim_controller>()) other.transform.parent.gameObject.GetComponent<swim_controller>().IN_WATER = false;
            
        }else if (other.tag == "VIL")
        {
            other.gameObject.GetComponent<swim_controller_AI>().IN_WATER = false;
        }
    }
    void OnTriggerStay123(Collider other)
    {
        if (other.tag == "Player")
        {
            other.gameObject.GetComponent<swim_controller>().IN_WATER = false;
        }else if (other.tag == "VIL")
        {
            other.gameObject.GetComponent<swim_controller_AI>().IN_WATER = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            if (other.gameObject.GetComponent<swim_controller>()) other.gameObject.GetComponent<swim_controller>().IN_WATER = true;
            else if (other.transform.parent.gameObject.GetComponent<swim_controller>()) other.transform.parent.gameObject.GetComponent<swim_controller>().IN_WATER = true;
        }
        else if (other.tag == "VIL")
        {
            other.gameObject.GetComponent<swim_controller_AI>().IN_WATER = true;
        }

    }
}
