/*
 * Moves this marker through the points under one child of BasicParent, chosen by the saved level.
 * When the player or a car body reaches the last point, it calls GamePlayController.Win.
 */
using UnityEngine;

public class goToFlag : MonoBehaviour {

	[HideInInspector]
	public Transform Main1;

	public GameObject BasicParent;
	int index = 0;

	public Material mat;
	public Color c_Basic,c_final;
	bool detect=true;

	void Awake()
	{
		if(LevelSelection.freeMode)
		{
			gameObject.SetActive(false);
		}
		mat.color=c_Basic;
		int level=playerPrefz.getCurrentLevel();
		// Level 1 maps to child 0, so the saved level must be at least 1.
		Main1=BasicParent.transform.GetChild(level-1);
	}
	void Start () {
		transform.position = Main1.GetChild (index).position;
	}

	void setOtherPoint()
	{
		index++;
		if (index >= Main1.childCount) {

			Win();
		} else {
			if(index>=Main1.childCount-1)
			{
				mat.color=c_final;
			}
			transform.position = Main1.GetChild (index).position;
			Invoke("setTrue",1);

		}
	}
	void setTrue()
	{
		detect=true;
	}
	void Win()
	{
		print("Win");
		GameObject.Find("GameController").GetComponent<GamePlayController>().Win();
	}
	void Update1 () {
	
	}

	public void OnTriggerEnter(Collider other)
	{
		if(other.tag=="Player" || other.tag=="_body")
		{
			if(detect)
			{
			// detect stays false until setTrue runs one second after the move, so one touch
			// advances only one point.
			detect=false;
			setOtherPoint();
			}

		}
	}
}
