/*
 * Handles the hero's UI buttons: weapon draw with a one-second cooldown, crouch toggle, punch and
 * kick with a lockout and a delayed whoosh sound, swim acceleration and boost, a gate button, and
 * a four-plug puzzle. Handlers write shared static state on heroStates and swim_controller and
 * drive the hero's Animator and AudioSource. Start must run first so the animator and the sound
 * manager are cached.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class canvas_ : MonoBehaviour
{
	public GameObject hero;
	Animator anim;
	soundManager sm;
	player_controller playerController;
	public Button draw;
	public Image boastImage;
	public Button boastButton;
	bool toggle_crouch;
	AnimatorClipInfo[] infos;
	bool boolPunch;

	void Start ()
	{
		playerController = hero.GetComponent<player_controller> ();
		anim = hero.GetComponentInChildren<Animator> ();
		sm = FindObjectOfType<soundManager> ();
	}

	public void DRAW_WEAPON()
	{
		// The button stays disabled until resume_draw runs one second later, so the weapon flag
		// can flip at most once per second.
		draw.interactable = false;
		if (heroStates.carryingWeapon == true) {
			heroStates.carryingWeapon = false;
		} else {
			heroStates.carryingWeapon = true;
		}

		Invoke ("resume_draw", 1f);
	}
    void resume_draw()
    {
		draw.interactable = true;
    }

	public void ATTACKS(int x)
	{
        

	}
	





    void Update()
    {
        

	}
    public void acc()
    {
        swim_controller.acc = true;
    }
	public void accOff()
	{
		swim_controller.acc = false;
	}
	public void boastOn()
	{
		swim_controller.boast = true;
	}
	public void boastOff()
	{
		swim_controller.boast = false;
		delay1();
	}
	/// <summary>
	/// delay goes false when boost ends and back to true four seconds later.
	/// </summary>
	bool delay=true;
	void delay1()
	{
		delay = false;
		Invoke("delay2",4f);
	}
	void delay2()
	{
		delay = true;
	}
	void dec_boast()
	{
		boastImage.fillAmount -= 0.003f;
		// Once the bar is nearly empty, it is zeroed, the button is disabled and boost stops.
		// inc_boast re-enables the button after the fill passes 0.1.
		if (boastImage.fillAmount < 0.01f)
		{
			delay = false;
			boastImage.fillAmount = 0;
			boastButton.interactable = false;
			swim_controller.boast = false;
			delay1();
		}
	}

	void inc_boast()
	{
		boastImage.fillAmount +=  0.004f;
		if (boastImage.fillAmount > 0.1f)
		{
			boastButton.interactable = true;
		}
	}


	public void crouch()
    {
		if (toggle_crouch==false)
        {
           
            toggle_crouch = true;
            anim.SetBool("crouch", true);
			anim.Play("crouch");
        }
        else
        {
            toggle_crouch = false;
            anim.SetBool("crouch", false);
			anim.Play("idle");
        }
		print("1asdasd");
    }

    public void kick1()
    {
		// boolPunch blocks both punch and kick until punchBoolFalse runs: 0.5 s after a kick, 0.3
		// s after a punch.
		if(boolPunch==false)
		{
			boolPunch = true;
			hero.GetComponent<AudioSource> ().Stop();
			// Values 4 and 5 are 1-based indices into heroStates' list, meaning "punch" and
			// "kick".
			heroStates.hSTATE = 5;
			anim.Play ("kick1");
			playWhoosh ("kick",0.15f);
			Invoke ("punchBoolFalse", 0.5f);
		}
		
    }
    public void punch1()
    {
		if(boolPunch==false)
		{
			boolPunch = true;
			if (hero.GetComponent<AudioSource>().isPlaying)
			{
				hero.GetComponent<AudioSource> ().Stop();
			}
			heroStates.hSTATE = 4;
			anim.Play ("punch1");
			playWhoosh ("punch");
			Invoke ("punchBoolFalse", 0.3f);
		}
    }
	void punchBoolFalse()
	{
		boolPunch = false;
	}
	/// <summary>
	/// This overload starts the clip after a fixed 0.25 s; the two-argument overload takes the
	/// delay as a parameter.
	/// </summary>
	void playWhoosh(string n)
	{
		hero.GetComponent<AudioSource> ().loop = false;

		hero.GetComponent<AudioSource> ().clip = sm.getClipByName (n);
		Invoke ("playS", 0.25f);
	}

	void playWhoosh(string n,float sec)
	{
		hero.GetComponent<AudioSource> ().loop = false;
		hero.GetComponent<AudioSource> ().clip = sm.getClipByName (n);
		Invoke ("playS", sec);
	}
	void playS()
	{
		hero.GetComponent<AudioSource> ().Play ();
	}

    public void gate()
    {
		GameObject.Find("level2_script").GetComponent<level2>().OpenTheGate();
		GameObject.Find("gateButton").SetActive(false);
    }

	bool lev5;
	public GameObject[] plugs=new GameObject[4];
	public int[] code=new int[4];
	bool result;
	/// <summary>
	/// no is 1-based. On the first call, the handler finds plug1 to plug4 and draws a random 0 or 1
	/// code for each. Each click flips the clicked plug's state and tilts it on x: -60 degrees for
	/// off, 30 for on.
	/// </summary>
	public void plug(int no)
	{
		if(!lev5)
		{
			lev5=true;
			for(int i=0;i<4;i++)
			{
				plugs[i]=GameObject.Find("plug"+(i+1));
				code[i]=Random.Range(0,2);
				print("=======:  "+code[i]);
			}
		}
		
		if(plugs[no-1].GetComponent<states_plug>().state)
		{
			plugs[no-1].GetComponent<states_plug>().state=false;
			plugs[no-1].transform.eulerAngles=new Vector3(-60,plugs[no-1].transform.eulerAngles.y,plugs[no-1].transform.eulerAngles.z);
		}
		else
		{
			plugs[no-1].transform.eulerAngles=new Vector3(30,plugs[no-1].transform.eulerAngles.y,plugs[no-1].transform.eulerAngles.z);
			plugs[no-1].GetComponent<states_plug>().state=true;
		}
		// The puzzle is solved when every plug matches its code: on for 1, off for 0. The loop
		// stops at the first mismatch, leaving result false. Example: codes 1,0,0,1 need plugs 1
		// and 4 on and plugs 2 and 3 off.
		for(int i=0;i<4;i++)
		{
			result=false;
			if(plugs[i].GetComponent<states_plug>().state && code[i]==1)
			{
				result=true;

			}
			else if(!plugs[i].GetComponent<states_plug>().state && code[i]==0)
			{
				result=true;

			}
			else
			{
				result=false;
				break;
			}
		}
		if(result)
		{
			print("win!------------");
		}
	}










}
