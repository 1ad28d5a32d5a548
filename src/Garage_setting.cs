/*
 * Drives a two-step garage screen: first a car is picked from the children of CAR_, then paint and
 * tyres are chosen for it. left and right move a wrapping index, and changeCar shows only that
 * child and fills the three stat bars from speedSetting. It saves the car only when playerPrefz
 * marks it unlocked; otherwise it offers the video button. STATE_GAR tracks the step, and next and
 * back advance it or step it back while swapping panels and the camera position. ShowVideoReward
 * unlocks the selected car.
 */
using UnityEngine;
using UnityEngine.UI;

public class Garage_setting : MonoBehaviour {
	public static Garage_setting instance;
	[Header("Add your Vehicles")]
	public GameObject[] vehicle;
	[Header("Number Changeables")]
	public int number;

	public string[] messages;

	[System.Serializable]
	public struct accel {
		public float speed;
		public float engine;
		public float steering;
	}

	public accel[] speedSetting;

	public Image engine_;
	public  Image speed_;
	public Image steering_;

	[Header("paint job UI:")]
	public Image[] paintIm;

	[Header("other1:")]

	public bool a;
	public int CurrentUnlock;
	public GameObject video_button;
	int current_CAR;
	public GameObject  CAR_,next_button,Ui_image,cam,mainCanvas,setting2;

	[System.Serializable]
	public struct pkg_1
	{
		public GameObject setting1,leftB,rightB;
	}
	public pkg_1 setting1;
	public int STATE_GAR;
	GameObject [] tires_c;
	GameObject body1;

	void Awake()
	{
		instance = this;
		// On the first pass through this guard, only car 0 is unlocked and cars 1 and 2 are
		// locked. Higher indices are left as they are.
		if (!playerPrefz.once) {
			playerPrefz.once=true;
			playerPrefz.unlockCars [0] = true;
			playerPrefz.unlockCars [1] = false;
			playerPrefz.unlockCars [2] = false;
		}
	}
	public void afterVideo(int current)
	{
		playerPrefz.unlockCars [current] = true;
		changeCar ();
	}

	// Use this for initialization
	void Start () {
		AdsManagerZ.ShowBanner ();
		current_CAR = playerPrefz.getCar ();
		changeCar ();
	}

	// Update is called once per frame
	void Update () {
	
	}


	public void left()
	{
		current_CAR--;
		if(current_CAR<0)
		{
			// Wraps to the last child, so with 3 cars, going left from 0 gives 2.
			current_CAR=CAR_.transform.childCount-1;
		}
		print ("left");
		changeCar();
	}
	public void right()
	{
		current_CAR++;
		// Wraps past the last child to 0, so with 3 cars, going right from 2 gives 0.
		if(current_CAR>CAR_.transform.childCount-1)
		{
			current_CAR=0;
		}

		print ("right");
		changeCar();
	}
	/// <summary>
	/// Visits each child of CAR_ once. speedSetting needs an entry for every child index, or the
	/// bar lookups throw.
	/// </summary>
	void changeCar()
	{
		print ("changeCar"+current_CAR);
		for(int i=0;i<CAR_.transform.childCount;i++)
		{

			if(i==current_CAR)
			{
				// lift is true only when the car was hidden, so picking the car that is already
				// shown does not raise it again.
				bool lift=!CAR_.transform.GetChild(i).gameObject.activeSelf;
				CAR_.transform.GetChild(i).gameObject.SetActive(true);
				engine_.fillAmount=speedSetting[current_CAR].engine;
				speed_.fillAmount=speedSetting[current_CAR].speed;
				steering_.fillAmount=speedSetting[current_CAR].steering;


				Vector3 currentPPos=CAR_.transform.GetChild(i).transform.localPosition;

				// A hidden car is lifted 0.16 local units as it is shown, and lowered back as it is hidden.
				if(lift)
					CAR_.transform.GetChild(i).transform.localPosition=new Vector3(currentPPos.x,currentPPos.y+0.16f,currentPPos.z);

				// other work:
				if (playerPrefz.unlockCars [current_CAR]) {				
					// Only an unlocked car is saved and gets the Next button; a locked car gets
					// the video button instead.
					playerPrefz.setCar(current_CAR);
					next_button.SetActive (true);
					video_button.SetActive(false);
				}
				else
				{
					next_button.SetActive (false);
					video_button.SetActive(true);
				}

			}
			else
			{
				// Only a car that was visible is lowered, which undoes its lift and keeps its
				// height steady over repeated calls.
				if(CAR_.transform.GetChild(i).gameObject.activeSelf)
					CAR_.transform.GetChild(i).transform.localPosition-=new Vector3(0,0.16f,0);
				CAR_.transform.GetChild(i).gameObject.SetActive(false);
			}	
		}
	}

	void set1_disable()
	{
		setting1.setting1.SetActive (false);
		setting1.leftB.SetActive (false);
		setting1.rightB.SetActive (false);
	}
	void set1_enable()
	{
		setting1.setting1.SetActive (true);
		setting1.leftB.SetActive (true);
		setting1.rightB.SetActive (true);
	}

	public void back()
	{
		// In state 0, this loads the scene before the current one by build index. In state 1, it
		// restores the car picker and the camera. The decrement below is clamped at 0.
		if(STATE_GAR==0)
		{
			
			Application.LoadLevel(Application.loadedLevel-1);

		}
		else if(STATE_GAR==1)
		{
			set1_enable();
			cam.transform.localPosition=new Vector3(-0.82f,0,-4.22f);
			setting2.SetActive(false);
		}
		STATE_GAR--;
		if(STATE_GAR<0)
		{
			STATE_GAR=0;
		}
	}



	public void next()
	{
		
		
		// From state 0, this swaps to the paint panel and shifts the camera. From state 1, it
		// shows the main canvas and sends SHOW_AD to LevelSelection. Later calls only raise
		// STATE_GAR further.
		if(STATE_GAR==0)
		{
			set1_disable();
			paintUI_func();
			cam.transform.localPosition=new Vector3(0f,0,-4.22f);
			setting2.SetActive(true);
		}
		else if(STATE_GAR==1)
		{
			mainCanvas.SetActive(true);
			FindObjectOfType<LevelSelection>().SendMessage("SHOW_AD");
		}

		STATE_GAR++;
	}

	public void tyre_j(int x)
	{
		// Searches by tag on every call, so every active object tagged _wheel receives the tyre
		// choice.
		tires_c=GameObject.FindGameObjectsWithTag("_wheel");
		for(int i=0;i<tires_c.Length;i++)
		{
			tires_c[i].GetComponent<custom_options_prefs>().tyre_j(x);
		}
		
	}
	public void paint_j(int x)
	{
		
		body1=GameObject.FindGameObjectWithTag("_body");
		body1.GetComponent<custom_options_prefs>().paint_j(x);
	}

	void paintUI_func()
	{
		// Uses the active object tagged _body. paintIm[i] takes p_color[i], so p_color must be at
		// least as long as paintIm.
		body1=GameObject.FindGameObjectWithTag("_body");
		print("body name    "+body1);
		for(int i=0;i<paintIm.Length;i++)
		{
			paintIm[i].color=body1.GetComponent<custom_options_prefs>().p_color[i];

		}
	}


	public void ShowVideo()
	{
		Time.timeScale = 1;
		try
		{
			adsController.instance.showRewardedVideo();
		}
		catch 
		{
		}

		Time.timeScale = 1;

	}
	public void ShowVideoReward()
	{
		Time.timeScale = 1;
	
		// Unlocks whichever car is selected when this runs, then redraws the selection.
		afterVideo(current_CAR);

	}




}
