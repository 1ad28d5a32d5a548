/*
 * Shows a pickup button while the player is inside this trigger and hides it on exit. STATE and
 * showButton are static, so every instance shares them. While STATE is false, FixedUpdate forces
 * the button on at each physics step.
 */
using UnityEngine;
using CnControls;

public class pickupButton : MonoBehaviour
{
    public GameObject button;
    public static bool STATE = true;

    public static bool showButton;
    private RaycastHit hit;
    private bool already;
    // Start is called before the first frame update
    void Start()
    {
        // Each instance's Start resets the shared flag to true.
        showButton = true;
        button.SetActive(false);
    }

    void FixedUpdate()
    {
        if(!STATE)
        buttonTrue();
    }
    void FixedUpdate123()
    {
        if (statics_.effected_main)
        {
            if (Physics.Raycast(gameObject.transform.position, gameObject.transform.forward, out hit, 2, 11))
            {
                if (hit.transform.tag == "PICKUP" && showButton)
                {
                    button.SetActive(true);
                }
            }
            else
            {
                if (!already)
                {
                    already = true;
                    Invoke("buttonFalse", 0.1f);
                }
            }
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            buttonTrue();
        }
    }
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            buttonFalse();
        }
    }
    void buttonFalse()
    {
        if (STATE)
        {
            button.SetActive(false);
            already = false;
        }
        else
        {
            // With STATE false, leaving the trigger keeps the button visible.
            button.SetActive(true);
            already = true;
        }
    }
    void buttonTrue()
    {
        button.SetActive(true);
        already = true;
    }
    
}
