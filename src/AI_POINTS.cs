/*
 * Builds a waypoint list in Awake by taking the first child of each child of present_level, and
 * exposes it statically so checkpoints and AI swimmers share it.
 */
using UnityEngine;     

public class AI_POINTS : MonoBehaviour {
    public GameObject present_level;
    public Transform[] points_list;

    public static Transform[] points_list_static;
    void Awake()
    {
        points_list = new Transform[present_level.transform.childCount];
        for(int dd= 0; dd<present_level.transform.childCount; dd++)
        {
            points_list[dd] = present_level.transform.GetChild(dd).transform.GetChild(0);
        }
        points_list_static = points_list;
    }
    void Start () {
	
	}

	void Update () {
	
	}
}
