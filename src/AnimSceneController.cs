/*
 * Runs the short scene before gameplay. It sets the ambient light and aims the follow camera at
 * the first reference point, then opens a mission panel about a second later and types its text
 * one character at a time with a click. Pressing OK stops the typing, fades a full-screen panel,
 * shows the loading panel and loads Game_Play a second later. The fade is shared between two
 * methods: StartFade flips isFade on a timer, and Update steps the panel's alpha each frame toward
 * the side isFade selects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimSceneController : MonoBehaviour
{
	[System.Serializable]
	public class AmbientColors
	{
		public ColorDay colorDay;
		public ColorNight colorNight;

		[System.Serializable]
		public class ColorDay
		{
			public float r1;
			public float b1;
			public float g1;
			public float a1;
		}

		[System.Serializable]
		public class ColorNight
		{
			public float r2;
			public float b2;
			public float g2;
			public float a2;
		}
	}

	public AmbientColors ambientColors;
	public GameObject mainCamera;
	public Transform camRef1;
	public Transform camRef2;
	public Transform camRef3;
	public GameObject missionPanel;
	public GameObject fadePanel;
	public GameObject loadingPanel;
	public Text missionText;
	public string mission1;
	public AudioClip clip;
	public AudioClip btnPress;
	public bool isMissionTyping;
	public bool isFade;
	int lvlNo;
	int l;

	void Awake()
	{
		// Mode is written as 0 just before it is read, so the day branch below is the one taken.
		PlayerPrefs.SetInt("Mode", 0);
		lvlNo = PlayerPrefs.GetInt("LevelNo");
		if (PlayerPrefs.GetInt("Mode") == 1)
		{
			// The Color constructor takes r, g, b, a, so the fields are passed by name even though
			// they are declared in r, b, g, a order.
			RenderSettings.ambientLight = new Color(ambientColors.colorNight.r2, ambientColors.colorNight.g2, ambientColors.colorNight.b2, ambientColors.colorNight.a2);
		}
		else if (PlayerPrefs.GetInt("Mode") == 0)
		{
			// Both branches only log; the day colour applied afterwards is the same for every
			// level.
			if (lvlNo == 3 || lvlNo == 4 || lvlNo == 7 || lvlNo == 8)
			{
				Debug.Log("Day1 :" + lvlNo);
			}
			else
			{
				Debug.Log("Day2 :" + lvlNo);
			}
			RenderSettings.ambientLight = new Color(ambientColors.colorDay.r1, ambientColors.colorDay.g1, ambientColors.colorDay.b1, ambientColors.colorDay.a1);
		}
		mainCamera.transform.GetComponent<SmoothFollow>().SetTarget(camRef1);
	}

	void Start()
	{
		AdsManagerZ.ShowBanner();
		lvlNo = PlayerPrefs.GetInt("LevelNo");
		Time.timeScale = 1f;
		StartCoroutine(CamSwitch());
	}

	/// <summary>
	/// Starter runs about 1.05 s after Start: 0.75 s here plus the 0.3 s Invoke delay.
	/// </summary>
	IEnumerator CamSwitch()
	{
		yield return new WaitForSeconds(0.75f);
		Invoke("Starter", 0.3f);
	}

	public void Starter()
	{
		missionPanel.SetActive(true);
		missionText.gameObject.SetActive(true);
		lvlNo = playerPrefz.getCurrentLevel();

		if (statics_.LEVELS_MODE == 1 || statics_.LEVELS_MODE == 2 || statics_.LEVELS_MODE == 3)
		{
			// In modes 1 to 3, only levels 1 to 5 get a message; any other level leaves the panel
			// open with empty text.
			if (lvlNo >= 1 && lvlNo <= 5)
			{
				string goal = "Defeat all the rivals to win the level!";
				if (lvlNo == 1 && statics_.LEVELS_MODE == 2)
					goal = "Rescue man !";
				else if (lvlNo == 1 && statics_.LEVELS_MODE == 3)
					goal = "Fight with bad robots!";

				mission1 = "Level " + lvlNo + "\r\n" + goal;
				StartMissionMessage(0.1f, mission1);
			}
		}
		else
		{
			mission1 = "Wander Around !";
			StartMissionMessage(0.1f, mission1);
		}
	}

	public void StartMissionMessage(float showtime, string str)
	{
		// StopAllCoroutines ends any earlier typing chain, and also a running StartFade, since
		// both run on this component.
		StopAllCoroutines();
		isMissionTyping = false;
		StartCoroutine(MissionCorutine(showtime, str));
	}

	/// <summary>
	/// Each pass waits t, plays the click, appends one character and starts a fresh copy of itself;
	/// the chain ends once missionOne sets isMissionTyping. With t = 0.1, a 20-character message
	/// takes about 2 s.
	/// </summary>
	IEnumerator MissionCorutine(float t, string str)
	{
		if (!isMissionTyping)
		{
			yield return new WaitForSeconds(t);
			GetComponent<AudioSource>().PlayOneShot(clip);
			missionOne(str);
			StartCoroutine(MissionCorutine(t, str));
		}
	}

	public void missionOne(string st)
	{
		// The index l is never reset, so a later message continues from where the last one
		// stopped. The bound is checked against st but the character is read from mission1, which
		// Starter keeps equal to st.
		if (l < st.Length)
		{
			missionText.text = missionText.text + mission1[l];
			l++;
		}
		else
		{
			isMissionTyping = true;
		}
	}

	public void OnButtonOK()
	{
		GetComponent<AudioSource>().PlayOneShot(btnPress);
		// timeScale is set to 1 so the scaled 1 s Invoke delay below elapses.
		Time.timeScale = 1f;
		StopAllCoroutines();
		missionText.text = string.Empty;
		missionPanel.SetActive(false);
		missionText.gameObject.SetActive(false);
		OnFade();
		instan.ShowOfferWallz();
		loadingPanel.SetActive(true);
		AdsManagerZ.HideBanner();
		Invoke("loadLevel1", 1f);
	}

	void loadLevel1()
	{
		Application.LoadLevel("Game_Play");
	}

	void Update()
	{
		if (isFade)
		{
			// Alpha moves per frame, not per second. From 0 it passes 1 after 14 frames (14 ×
			// 0.075 = 1.05), and fading back at 0.05 takes about 21 frames. Color addition does
			// not clamp, so alpha can end slightly past 1 or below 0.
			if (fadePanel.transform.GetComponent<Image>().color.a < 1f)
			{
				Image c = fadePanel.transform.GetComponent<Image>();
				c.color = c.color + new Color(0f, 0f, 0f, 0.075f);
			}
		}
		else if (fadePanel.transform.GetComponent<Image>().color.a > 0f)
		{
			Image d = fadePanel.transform.GetComponent<Image>();
			d.color = d.color - new Color(0f, 0f, 0f, 0.05f);
		}
	}

	public void OnFade()
	{
		StartCoroutine(StartFade());
	}

	/// <summary>
	/// The panel fades in for 0.55 s, then fades out through Update for 0.9 s before it is switched
	/// off.
	/// </summary>
	IEnumerator StartFade()
	{
		fadePanel.gameObject.SetActive(true);
		isFade = true;
		yield return new WaitForSeconds(0.55f);
		isFade = false;
		yield return new WaitForSeconds(0.9f);
		fadePanel.gameObject.SetActive(false);
	}
}
