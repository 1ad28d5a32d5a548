using UnityEngine;

public class checkKilledEnemies : MonoBehaviour {
	public int Totals;
	private int current=0;
	public bool AUTO=true;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Call this once per kill. In AUTO mode the goal is the child count at the time of the call,
	/// otherwise it is Totals; only the kill that reaches it reports the win.
	/// </summary>
	public void check(){
		current++;
		if (AUTO){
			if (current==transform.childCount)
			{				WIN();			}		
		}
		else{
			if (current==Totals)
			{		WIN();	}
		}
	}

	void WIN()
	{
		// The win is reported 3 s after the goal is reached.
		Invoke ("win2",3f);
	}
		void win2()
		{
                    GamePlayController.instance.Win();
		}
	    void Update () {
        
    }
}
