/*
 * Switches an enemy between two forms by toggling three children: state_OBJECTS 0 and 2 are the
 * end forms, and 1 plays the transition. A swap shows the transition, plays its front or back
 * clip, and 1.5 seconds later enables the target form and updates the map marker. Switching to
 * index 2 pauses hoMove and swapping back resumes it.
 */
using UnityEngine;

public class roboEnemyStates : MonoBehaviour {

	public     TYPES type = TYPES.bike;
	public 	 STATES state = STATES.vehicle;
	public GameObject[] state_OBJECTS = new GameObject[3];
	public hoMove hm;
	public Sprite spriterobo;
	public Sprite spriteveh;
	public MapMarker mp;
	private float time = 6;
	public bool alreadyVehicleInit = true;
	public bool alreadyRobotInit = true;
	public enum TYPES{bike, car, bus}
	public enum STATES{vehicle, anim, robot}

	/// <summary>
	/// Maps bike, car and bus to 1, 2 and 3; 0 is returned only for a value outside the enum.
	/// </summary>
	public int getType()
	{
		if (type == TYPES.bike) {
			return 1;
		} else if (type == TYPES.car) {
			return 2;
		} else if (type == TYPES.bus) {
			return 3;
		}
		return 0;
	}
	public void vehicleBoolInvokeTrue()
	{
		Invoke ("vTrue", time);
	}
	public void robotBoolInvokeTrue()
	{
		Invoke ("rTrue", time);
	}
	void vTrue()
	{
		alreadyVehicleInit = true;
	}
	void rTrue()
	{
		alreadyRobotInit = true;
	}

	void Start()
	{
		print (1);
		hm = GetComponent<hoMove> ();
		mp = GetComponent<MapMarker> ();
		mp.isActive = false;

	}

	public void Awake()
	{
	}
	 
	void Update()
	{
	}
	public void swapToVehicle()
	{
		// Each direction has its own ready flag. It is cleared here and restored after 6 seconds,
		// so repeat requests inside that window are ignored.
		if (alreadyVehicleInit) {
			alreadyVehicleInit = false;
			vehicleBoolInvokeTrue ();
			hm.Resume ();
			state_OBJECTS [2].SetActive (false);
			state_OBJECTS [1].SetActive (true);
			state_OBJECTS [1].transform.GetChild (0).GetComponent<Animator> ().Play ("front");
			// All three types use the same 1.5 second delay.
			if (type == TYPES.bike) {
				Invoke ("Vehicle2", 1.5f);
			} else if (type == TYPES.car) {
				Invoke ("Vehicle2", 1.5f);
			} else if (type == TYPES.bus) {
				Invoke ("Vehicle2", 1.5f);
			}        
		}
	}

	public void swapToRobot()
	{
		if (alreadyRobotInit) {
			alreadyRobotInit = false;
			robotBoolInvokeTrue ();
			hm.Pause ();       
			state_OBJECTS [0].SetActive (false);
			state_OBJECTS [1].SetActive (true);
			state_OBJECTS [1].transform.GetChild (0).GetComponent<Animator> ().Play ("back");
			if (type == TYPES.bike) {            
				Invoke ("Robot2", 1.5f);
			} else if (type == TYPES.car) {  
				Invoke ("Robot2", 1.5f);
			} else if (type == TYPES.bus) {   
				Invoke ("Robot2", 1.5f);
			}        
		}
	}

	void Vehicle2()
	{
		print ("vehi1111111");
		state_OBJECTS [1].SetActive (false);
		state_OBJECTS [0].SetActive (true);
		mp.isActive = false;        
	}

	void Robot2()
	{
		print ("robo 2222222");
		state_OBJECTS [1].SetActive (false);
		state_OBJECTS [2].SetActive (true);
		mp.isActive = true;
		mp.MarkerImage.sprite = spriterobo;
	}
}
