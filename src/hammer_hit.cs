/*
 * Handles hammer hits on layer-16 pieces while detect_enemy.HITHITHIT is set. In each window, up
 * to two untagged pieces are tagged alreadyHit and nudged along their forward axis. While the
 * parent wall_manager's breakValue is under 2, a hit raises it, calls initSecond on reaching 2,
 * and gives the piece a kinematic Rigidbody. Once breakValue reaches 2, hits call HitALL instead.
 * CanNotDestruct blocks further breaks until ResumeDestruction runs 0.6 seconds later.
 */
using UnityEngine;
using System.Collections;

public class hammer_hit : MonoBehaviour {
	GameObject temp;
	public bool CanNotDestruct;
	float minT=0.1f,maxT=0.1f;
	int con1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void OnCollisionEnter(Collision other)
	{
		if(detect_enemy.HITHITHIT && other.gameObject.layer==16)
		{
			temp=other.gameObject;
			if(temp.tag!="alreadyHit" && con1<2)
			{
				con1++;
				temp.tag="alreadyHit";
				float nx=Random.Range(-0.3f,0.31f);

				temp.transform.position=temp.transform.position+temp.transform.forward*nx;
			}


			if(!CanNotDestruct)
			{
				CanNotDestruct=true;
				
				if(temp.transform.parent.GetComponent<wall_manager>().breakValue<2) // 1 means initial wall
				{

					// actual break starts:
					temp.transform.parent.GetComponent<wall_manager>().breakValue++;
					if(temp.transform.parent.GetComponent<wall_manager>().breakValue==2)
					{
						temp.transform.parent.GetComponent<wall_manager>().initSecond();
					}


					Invoke("ResumeDestruction",0.6f);
					if(!temp.GetComponent<Rigidbody>())
					{
						temp.AddComponent<Rigidbody>();
						Setting_rb(temp.GetComponent<Rigidbody>());
					}
				}
				else
				{
					temp.transform.parent.GetComponent<wall_manager>().HitALL();
				}
				
			}
		}
	}

	void ResumeDestruction()
	{
		CanNotDestruct=false;
		con1=0;
	}
	void Setting_rb(Rigidbody rb)
	{
		rb.mass=1;
		rb.drag=2;
		rb.angularDrag=0.05f;
		rb.isKinematic=true;
	}
	IEnumerator AgainDef(GameObject t)
	{
		yield return new WaitForSeconds(2);
		t.layer=0;
	}
}
