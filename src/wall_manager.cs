using UnityEngine;

public class wall_manager : MonoBehaviour {

	public int breakValue;


	public static wall_manager basicWall;

	public bool b_basicWall;
	public GameObject mapArrow;
	static bool once;
	// Use this for initialization
	void Start () {
		// once is static and shared by all walls, and each wall's Start resets it.
		once=false;

		if(b_basicWall)
		{
			// HitALL on any other wall relies on this static.
			basicWall=this;
		}
	}

	/// <summary>
	/// Needs at least 6 children. Children 0 to 3 move 0.3 against right, child 5 moves 0.15, and
	/// child 4 stays put.
	/// </summary>
	public void initSecond() // first wall is done , second is activated by scripts.
	{
		for(int i=0;i<4;i++)
		{
			transform.GetChild(i).position=transform.GetChild(i).position+transform.right*-0.3f;

		}

		transform.GetChild(5).position=transform.GetChild(5).position+transform.right*-0.15f;

	}
	/// <summary>
	/// Releases every child by freeing kinematic bodies and adding missing ones.
	/// </summary>
	public void HitALL() // way is ready to run
	{
		for(int i=0;i<gameObject.transform.childCount;i++)
		{
			if(transform.GetChild(i).GetComponent<Rigidbody>())
			{

			transform.GetChild(i).GetComponent<Rigidbody>().isKinematic=false;
			}
			else
			{
				transform.GetChild(i).gameObject.AddComponent<Rigidbody>();
			}
		}
		mapArrow.SetActive(false);

		// The first HitALL sets once, so only it schedules a fade; a non-basic wall also brings
		// down the basic wall.
		if(!once)
		{
			once=true;
		if(!b_basicWall)
			{
				basicWall.HitALL();
			}
			Invoke("STFU",3);
		}
	}
	void STFU()
	{
		once=true;
		print("AM I");
		GamePlayUIController.instance.FADE_IN_FADE_OUT();
		Invoke("prisonBreak",2.85f);
	}
	void prisonBreak()
	{
	}
	// Update is called once per frame
	void Update () {
	
	}
}
