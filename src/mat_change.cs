using UnityEngine;

public class mat_change : MonoBehaviour {

	public Material[] orignal_mat,next_mat;
	public Renderer rend;
	// Use this for initialization
	void Start () {
		// Replaces any rend set in the Inspector with the first Renderer in this object or its
		// children.
		rend = GetComponentInChildren<Renderer>();
		rend.materials = orignal_mat;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
