/*
 * Drives the player swimmer each physics step. While GamePlayController.PRO_CONTROL is set, it
 * moves forward at a speed tier chosen by buttons or the static boast and acc flags. It always
 * applies yaw and clamped pitch from the input axes, and drains or refills the breath bar image.
 * IN_WATER is flipped by the above_surface trigger; while it is true the bar drains, and near
 * empty the level fails through the GameController object. Start scales run and sprint speeds by a
 * tier taken from LevelSelection.JET.
 */
using UnityEngine;
using UnityEngine.UI;

public class swim_controller : MonoBehaviour {
    public Image BREATH_BAR;
    /// <summary>
    /// Static, so every instance and any other class reading it share one value; boast and acc let
    /// other code force sprint or run without the buttons.
    /// </summary>
    public static int STATE = 0;
    public static bool boast, acc;
    //1 -- swim normal
    //2 -- swim running
    //3 -- swim sprinting
    //0 --- not determinde yet

    public float Horizontal_speed;    public float Vertical_speed;
    bool underBool;
    public float  BREATH_meter_full = 10;float BREATH_meter_current = 10;
    public float underWaterStamina = 20; // seconds to consume the whole meter
    public bool IN_WATER = true;
    bool dead;
    public float normal_speed = 0.1f;
    public float run_speed = 0.1f;
    public float sprint_speed = 0.1f;
    bool barF;
    void Start () {
        BREATH_meter_current = BREATH_meter_full;
        // Maps JET to 0, 1 or 2 even when negative: C# % keeps the sign, and adding 300, a
        // multiple of 3, corrects it. For example, -1 % 3 = -1, plus 300 gives 299, and 299 % 3 =
        // 2, the 20% tier.
        int DIV = LevelSelection.JET % 3;
        if (DIV < 0) DIV += 300; DIV = DIV % 3;
        if (DIV == 1)
        {
            // Normal
        }
        else if (DIV == 2)
        {
            print("second");
            // run_speed increase by 20%
            run_speed *= 1.2f;
            sprint_speed *= 1.2f;
        }
        else if (DIV == 0)
        {
            print("third");
            // run_speed increase by 40%
            run_speed *= 1.4f;
            sprint_speed *= 1.4f;
        }
    }
    /// <summary>
    /// Sprint wins over run, and run over normal. Distance per fixed step is the speed times
    /// Time.timeScale, not deltaTime, so a timeScale of 0 stops the swimmer.
    /// </summary>
    public void forward_movement()
    {
        // jet boast boolean is on
        if (Input.GetButton("boast") || boast)
        {
            if (STATE != 3)
            {
                STATE = 3;
            }
            
            gameObject.transform.Translate(Vector3.forward * Time.timeScale * sprint_speed);
        } else if (Input.GetButton("run") || acc)
        {
            if (STATE != 2)
            {
                STATE = 2;
            }
            gameObject.transform.Translate(Vector3.forward * Time.timeScale * run_speed);
        }else
        {
            if (STATE != 1)
            {
                STATE = 1;
                // The swim animation restarts only on entering the normal tier, not every step.
                transform.GetComponentInChildren<Animator>().Play("swim");
            }
            gameObject.transform.Translate(Vector3.forward * Time.timeScale * normal_speed);
        }
    }
    void Update1()
    {
        Quaternion temporary = Quaternion.LookRotation(Camera.main.transform.forward, Camera.main.transform.up);
        temporary.z = 0;
        transform.rotation = Quaternion.Lerp(transform.rotation, temporary, 0.2f);
    }
	
	void FixedUpdate () {
        if (GamePlayController.PRO_CONTROL)
        {
            forward_movement();
                
        }
        // underBool throttles breath checks: it stays set until restore_under_bool runs, so the
        // bar changes once per underWaterStamina/100 seconds rather than every physics step.
        if (!underBool)
        {
            check_breath_bar();
        }
        check_input();   
    }
    void check_breath_bar()
    {// check how long you are underwater
        underBool = true;
        // Draining pauses while barFill runs. At the default stamina of 20 the check repeats every
        // 0.2 s, so a bar at 1 needs 96 drops of 0.01 to fall under 0.05, about 19 s.
        if (IN_WATER && !barF)
        {
            BREATH_BAR.fillAmount -= 0.01f;
            // dead makes death() run only once, although the bar keeps being checked.
            if(BREATH_BAR.fillAmount < 0.05f && !dead)
            {
                //he should die
                dead = true;
                death();
            }
        }
        else if(!barF)
        {
            StartCoroutine(barFill());
        }
        Invoke("restore_under_bool", underWaterStamina/100f);
    }
    /// <summary>
    /// Refills in up to 100 steps of 0.01 and stops at 0.99 or above. WaitForSeconds resumes no
    /// sooner than the next frame, so this adds about one step per frame. barF blocks both draining
    /// and a second refill meanwhile.
    /// </summary>
    System.Collections.IEnumerator barFill()
    {
        barF = true;
        for (int _ = 0; _ < 100; _++)
        {
            yield return new WaitForSeconds(0.001f);
            BREATH_BAR.fillAmount += 0.01f;
            if(BREATH_BAR.fillAmount >= 0.99f)
            {
                // full
                break;
            }
        }
        barF = false;
    }
    void restore_under_bool()
    {
        underBool = false;// restore boolean
    }
    void check_input()
    {
        check_input_Horizontal();
        check_input_Vertical();
    }
    Quaternion r;
    void check_input_Horizontal()
    {
        r = transform.rotation;
        if (Input.GetAxis("Horizontal") > 0)
        {// right side key
            // Yaw changes by Horizontal_speed degrees per fixed step times timeScale; only the
            // sign of the axis matters.
            transform.localEulerAngles = transform.localEulerAngles + Vector3.up * Time.timeScale * Horizontal_speed;
        }
        else if (Input.GetAxis("Horizontal") < 0)
        {
            transform.localEulerAngles = transform.localEulerAngles - Vector3.up * Time.timeScale * Horizontal_speed;
        }
        else
        {

        }
    }
    void check_input_Vertical()
    {
        

        // localEulerAngles.x lies in 0..360, so angles above 270 are shifted to negatives (350
        // becomes -10), letting the 70 and -40 limits work on both sides of level.
        float pitch = transform.localEulerAngles.x;
        if (pitch >270) pitch -= 360;
        if (Input.GetAxis("Vertical") > 0f && pitch < 70)
        {

            transform.localEulerAngles = transform.localEulerAngles + Vector3.right * Time.timeScale * Vertical_speed;
        }
        else if (Input.GetAxis("Vertical") < 0f && pitch > -40)
        {
            transform.localEulerAngles = transform.localEulerAngles - Vector3.right * Time.timeScale * Vertical_speed;
        }
        else
        {

        }

    }

    void death()
    {
        GameObject.Find("GameController").GetComponent<GamePlayController>().Failed("Player is drowned in the ocean! \n Start over by pressing the RESTART button");
    }
}
