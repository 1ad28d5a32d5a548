/*
 * Holds three inspector-assigned audio sources; the collision callback does nothing.
 */
using UnityEngine;

public class playerAudioManager : MonoBehaviour {
    public AudioSource collisionS,gpSound,vehicleSound;
	void Start () {
	
	}

	void Update () {
	
	}
    private void OnCollisionEnter(Collision other)
    {
        
    }
}
