using UnityEngine;

public class EngineModule : MonoBehaviour {
	public int currentCarIndex;
	public GameObject[] engines;
	public GameObject[] rotraryBonuts;
	public float valueAngle;
	public float valueTime;
	// Use this for initialization
	void Start () {
    // currentCarIndex must be a valid index into rotraryBonuts.
    openUp(rotraryBonuts[currentCarIndex]);
	}
	
	void openUp(GameObject temp){
      
		// Turns to local x = valueAngle over valueTime seconds at a constant rate.
		iTween.RotateTo(temp,iTween.Hash("x",valueAngle, "time",valueTime,"isLocal",true, "easetype",iTween.EaseType.linear));

	}

	// Update is called once per frame
	void Update () {
	
	}
}
