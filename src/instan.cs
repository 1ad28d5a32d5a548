using UnityEngine;

public class instan : MonoBehaviour {
	public GameObject obj;
	public static GameObject StartAppAdd;

	/// <summary>
	/// Unity's null check treats a destroyed copy as missing, so obj is created again whenever no
	/// live copy exists.
	/// </summary>
	void Awake()
	{
		if(!StartAppAdd)
		{
			StartAppAdd = Instantiate(obj, transform.position, transform.rotation);
		}
	}
	public static void ShowOfferWallz()
	{
		try
		{
		}
		catch 
		{
		}
	}
	// Use this for initialization
	void Start () {
	
		;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
