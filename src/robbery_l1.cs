/*
 * Ends a level once, 3.5 seconds after the outcome: the player entering the trigger wins, and
 * othersReached fails the level.
 */
using UnityEngine;
using System.Collections;

public class robbery_l1 : MonoBehaviour {

	bool once;

	public bool lev3;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider other)
	{
		if(other.tag=="Player" && !once)
		{
			StartCoroutine(stateChange(2));
		}
	}
	public void othersReached()
	{
		if(!once) StartCoroutine(stateChange(1));
	}
	public  IEnumerator stateChange(int s)
	{
		// Set before the wait, so whichever outcome starts first blocks the other.
		once=true;
		yield return new WaitForSeconds(3.5f);
		if(s==1)
		{
			GamePlayController.instance.Failed("Others Reached before You!");
		}
		else
		{
			GamePlayController.instance.Win();
		}
	}


}
