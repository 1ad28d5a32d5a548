/*
 * Shakes this object's rotation through iTween for 5 seconds, then removes itself and the iTween
 * component if one is still attached.
 */
using UnityEngine;

public class shake : MonoBehaviour {

    void Start () 
	{
        iTween.ShakeRotation(this.gameObject, new Vector3(0f, 3f, 1f), 5f);
        Invoke("destroy", 5f);
	}
    void destroy()
    {
        if (this.gameObject.GetComponent<iTween>())
        {
            Destroy(this.gameObject.GetComponent<shake>());
            Destroy(this.gameObject.GetComponent<iTween>());
        }
    }
	
	void Update () {
		
	}
}
