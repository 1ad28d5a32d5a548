/*
 * Hides every child group, then shows the one for the saved level (level 1 is child 0) and
 * releases its cars one at a time, delayBetweenTwoCars seconds apart. Each car child holds a
 * hoMove, and its first child holds the Rigidbody and health_script.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class setGroup : MonoBehaviour {

	public bool once_speed;
	public float delayBetweenTwoCars=1;
	public GameObject current_group;
	void Awake()
	{

	}
	// Use this for initialization
	void Start () {
		once_speed=false;

		for(int i=0;i<transform.childCount;i++) // initial off all groups
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}

		// which is current?
		int current_level=playerPrefz.getCurrentLevel();


		current_group=transform.GetChild(current_level-1).gameObject;	
		StartCoroutine(init_current_group());

		
	}

	IEnumerator init_current_group()
	{
		

		current_group.SetActive(true);

		for(int i=0;i<current_group.transform.childCount;i++)
		{				
			// Turns on physics for the car body right before its movement starts.
			current_group.transform.GetChild(i).GetChild(0).GetComponent<Rigidbody>().isKinematic=false;
			current_group.transform.GetChild(i).GetComponent<hoMove>().StartMove();
			yield return new WaitForSeconds(delayBetweenTwoCars);
		}
	}
	/// <summary>
	/// Only the first call adds 8.5 to the speed of every car that is still alive; later calls do
	/// nothing.
	/// </summary>
	public void changeAllSpeeds()
	{
		if(!once_speed)
		{
			once_speed=true;
			for(int i=0;i<current_group.transform.childCount;i++)
			{
				if(!current_group.transform.GetChild(i).GetChild(0).GetComponent<health_script>().isDead)
				{
				float d=current_group.transform.GetChild(i).GetComponent<hoMove>().speed;
				current_group.transform.GetChild(i).GetComponent<hoMove>().ChangeSpeed(d+8.5f);
				}
			
			}
		}

	}
	// Update is called once per frame
	void Update () {
	
	}
}
