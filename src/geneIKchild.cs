using UnityEngine;

/// <summary>
/// Unity sends OnAnimatorIK only to the object holding the Animator, so this forwards it to the
/// GenericIks on the parent.
/// </summary>
public class geneIkchild : MonoBehaviour {

	GenericIks gene;

	// Use this for initialization
	void Start () {
		gene = transform.parent.GetComponent<GenericIks> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnAnimatorIK(int layerIndex){
		gene.OnAnimatorIK (layerIndex);
	}

}
