using UnityEngine;
using System.Collections;
using CnControls;

public class detect_enemy : MonoBehaviour {

    public Transform current_target;
    public Transform rotObj;
    public Transform base1;
    public GameObject hammer;

    Animation anim;
    
    public bool M_I_PROTAGONIST; 

    bool toLerp;

    public float hammer_above_value = 100.0f;
    public float hammer_native_value = 50.0f;
    /// <summary>
    /// Static, so every instance reads and writes the same value. Start resets it to false.
    /// </summary>
    public static bool HITHITHIT = false;
    

    public LayerMask maskL;
    bool canHit = true;

    bool hammerAI_hit;
    public float hammer_hit_value;
    bool dead1;


    void Start()
    {
        HITHITHIT = false;
        canHit = true;
        anim = hammer.GetComponent<Animation>();
        // Moves the hammer to its resting x angle over 0.5 s.
        iTween.RotateTo(hammer, iTween.Hash("x", hammer_native_value, "time", 0.5f, "easetype", iTween.EaseType.linear, "isLocal", true));
    }

    void FixedUpdate() {
        if (toLerp)
        {
            // Any exception, such as a target with no parent, is swallowed, so aiming continues.
            try
            {
                if (current_target.transform.parent.GetComponent<health_script>() && current_target.transform.parent.GetComponent<health_script>().isDead) 
                {
                        toLerp = false;
                }
            }
            catch { }
            
            rotObj.transform.LookAt(current_target);

            // Vector3.Lerp clamps t to 1, so 1.5 sets the base straight to the target's yaw, with
            // x and z at zero.
            base1.transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, new Vector3(0, rotObj.localEulerAngles.y, 0), 1.5f);
            
           
        }
        else
        {
         
            base1.transform.localEulerAngles = Vector3.Lerp(transform.localEulerAngles, new Vector3(0, 0, 0), 1.500f);
           

        }

    }

    // A press holds for one frame, so it is read here, where no frame is skipped.
    void Update() {
        if (M_I_PROTAGONIST)
        {
            if (Input.GetKeyDown(KeyCode.I) || CnInputManager.GetButtonDown("b1"))
            {
                // canHit stays false for the 1 s swing, so a press during a swing is ignored.
                if (canHit && M_I_PROTAGONIST) { hammer_hit(); }
            }
        }

    }

    public void OnTriggerEnter(Collider c) {
        int layer_int = 11;
        GameObject T = c.gameObject;

        if (T.layer == layer_int)
        {
            if (M_I_PROTAGONIST)
            {

                print("target_Az :   " + T);


                // The player's car targets any layer-11 object. If that object has a
                // health_script, it is targeted only while alive.
                if (T.transform.GetComponentInParent<health_script>() && M_I_PROTAGONIST)
                {
                    if (!(T.transform.GetComponentInParent<health_script>().isDead)) current_target = T.transform;
                }
                else
                {
                    current_target = T.transform;
                }




            }
            else
                if (T.transform.GetComponentInParent<health_script>())
                {
                    if (!(T.transform.GetComponentInParent<health_script>().isDead))
                    {
                        // An AI car only takes a living layer-11 object that carries a
                        // player-flagged detect_enemy, and then starts swinging on its own.
                        if (T.transform.GetComponent<detect_enemy>() && T.transform.GetComponent<detect_enemy>().M_I_PROTAGONIST)
                        {
                            current_target = T.transform;
                            auto_hit_on();
                        }
                    }

                }
        }




    }

    void auto_hit_on() {
        // Prevents a second InvokeRepeating. With hammer_hit_value 2, the first swing comes at 2 s
        // and then one every 2 s.
        if (hammerAI_hit) return;
        hammerAI_hit = true;
        InvokeRepeating("HIT_AUTO", hammer_hit_value, hammer_hit_value);
    }

    public void auto_hit_off() {
        hammerAI_hit = false;
        // CancelInvoke with no arguments cancels every pending Invoke on this component.
        CancelInvoke();

    }

    public void destruct1() {
        dead1 = true;
        auto_hit_off();
    }

    void HIT_AUTO() {
        hammer_hit();
    }

    public void OnTriggerExit(Collider c)
    {
        // Cleared on any exit. OnTriggerStay sets it again on the next physics step if a maskL
        // object is still inside.
        toLerp = false;
        if (!M_I_PROTAGONIST)
        {
            GameObject T = c.gameObject;

            if (T.transform.GetComponentInParent<health_script>() && ((T.transform.GetComponent<detect_enemy>())))
            {
                if (!(T.transform.GetComponentInParent<health_script>().isDead))
                {
                    if (T.transform.GetComponent<detect_enemy>().M_I_PROTAGONIST)
                    {
                        current_target = null;
                        toLerp = false;

                        auto_hit_off();



                    }
                }

            }
        }



    }

    public void OnTriggerStay(Collider c) {
        //detecting enemies while staying in trigger of car
        GameObject T = c.gameObject;
        // Tests the object's layer bit against the mask. Layer 11 gives bit 2048.
        if (((1 << T.layer) & maskL) != 0)
        {
            toLerp = true;

        }

    }

    public void hammer_hit() {
        canHit = false;
        StopCoroutine(hit2());
        StartCoroutine(hit2());
    }

    /// <summary>
    /// From the swing start, HITHITHIT is true from 0.2 s to 1.0 s, and a new swing is allowed at
    /// 1.0 s.
    /// </summary>
    IEnumerator hit2() {
        anim.Play();
        yield return new WaitForSeconds(0.2f);
        HITHITHIT = true;
        yield return new WaitForSeconds(0.8f);
       HITHITHIT = false;
       canHit = true;
    }

}
