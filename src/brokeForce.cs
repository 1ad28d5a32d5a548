using UnityEngine;

/// <summary>
/// Scatters child pieces with a random push when spawned.
/// </summary>
public class brokeForce : MonoBehaviour {
	private int x,y,z;
	// Use this for initialization
	void Start () {
		for (int i = 0; i < transform.childCount; i++) {
			Rigidbody rb;
			// Each child gets its own non-negative force of up to 249, 239 and 229 on x, y and z,
			// so pieces always fly up and toward +x and +z.
			x = Random.Range (0, 250);
			y = Random.Range (0, 240);
			z = Random.Range (0, 230);
			// Every child must carry a Rigidbody or AddForce throws.
			rb = transform.gameObject.transform.GetChild (i).GetComponent<Rigidbody>();
			rb.AddForce(new Vector3 (x, y, z));
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
