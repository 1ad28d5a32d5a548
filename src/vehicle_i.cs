using UnityEngine;

public class vehicle_i : MonoBehaviour {
    RaycastHit hit;
    public hoMove ho;
    int count = 0;
    // Use this for initialization
    void Start () {
    }

	void FixedUpdate () {
        count++;
        // Casts only every fifth physics step to keep the sphere cast cheap; at the default 50
        // steps per second that is ten checks a second.
        if (count % 5 == 0)
        {
            // Anything within 6 units ahead, in a sweep of radius 2, pauses the path follower.
            if (Physics.SphereCast(transform.position, 2, transform.forward, out hit, 6))
            {
                // A resume still pending from a clear check is dropped.
                CancelInvoke("res");
                ho.Pause();
            }
            else
            {
                // Resumes after a 0.3 second delay.
                Invoke("res", 0.3f);
            }
        }
    }

    void res()
    {
        ho.Resume();
    }
}
