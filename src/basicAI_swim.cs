/*
 * A component whose Start and Update methods do nothing.
 */
using UnityEngine;

public class basicAI_swim : MonoBehaviour {
    void Start () {
	
	}

    void Update () {
	
	}
}
