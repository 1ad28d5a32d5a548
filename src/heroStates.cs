/*
 * Holds hero-wide static state that other scripts read and write: the animation state number,
 * weapon flag, player object, sound managers and character choice. Awake resets hSTATE to 1 and
 * locates the player and the sound managers. Start begins a once-per-second refresh of the show
 * string in "number name" form. CHANGE1 activates one of three characters and one of three jets.
 */
using UnityEngine;

public class heroStates : MonoBehaviour {
	/// <summary>
	/// 1-based index into list; 6 (hurt) is set elsewhere.
	/// </summary>
	public static int hSTATE = 1;
	public string show;
	string[] list = { "idle", "walk", "run", "punch", "kick" ,"hurt"};
	public static GameObject player;
	public static bool carryingWeapon;
	public static soundManager sm;
	public static GameObject enemySoundManager;
	public static int charSelection;
	[System.Serializable]
	public class change
	{
		public GameObject[] CHARS;
		public GameObject[] JETS;
	}
	public change elements;
	void CHANGE1()
	{
		// A negative selection gets 300, a multiple of 3, added before the mod, so the result lies
		// between 0 and 2. Example: -4 becomes 296, which gives 2.
		int CHAR = LevelSelection.CHARACTER;
		if(CHAR<0)
		CHAR += 300;

		CHAR %= 3;
		// For the jet, the mod runs first. Example: -4 % 3 is -1, which becomes 299 and then 2.
		int JET = LevelSelection.JET % 3;

		if (JET < 0)
			JET += 300;

		JET %= 3;
		for (int i =0; i < 3; i++)
		{
			if (CHAR == i)
			{
				elements.CHARS [CHAR].SetActive (true);
			}
			else
			{
				elements.CHARS [i].SetActive (false);
			}
		}

		for (int i =0; i < 3; i++)
		{
			if (JET == i)
			{
				elements.JETS [JET].SetActive (true);
			}
			else
			{
				elements.JETS [i].SetActive (false);
			}
		}
	}
	void Awake()
	{
		hSTATE = 1;
		if (!player)
		{
			player = GameObject.FindGameObjectWithTag ("Player");
		}

		enemySoundManager = GameObject.Find ("enemySoundManager");
		sm = FindObjectOfType<soundManager> ();
	}

	// Use this for initialization
	void Start () {
		show1 ();
	}
	void show1()
	{
		// The list lookup uses hSTATE-1, so hSTATE must stay between 1 and 6.
		show = hSTATE.ToString () + " "+list[hSTATE-1];
		Invoke ("show1", 1f);
	}

	// Update is called once per frame
	void Update () {

	}
}
