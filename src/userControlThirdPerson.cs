using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CnControls;
using UnityStandardAssets.Characters.ThirdPerson;

[RequireComponent(typeof (ThirdPersonCharacter))]
public class userControlThirdPerson : MonoBehaviour
{
    private ThirdPersonCharacter m_Character; // A reference to the ThirdPersonCharacter on the object
    public Transform m_Cam;                  // A reference to the main camera in the scenes transform
    private Vector3 m_CamForward;             // The current forward direction of the camera
    private Vector3 m_Move;
    private bool m_Jump;
	private Animator m_Animator;
	
	

    private void Start()
    {
		
        m_Character = GetComponent<ThirdPersonCharacter>();
		 m_Animator = GetComponent<Animator>();
        if (Camera.main != null) {
			print(Camera.main);
            m_Cam = Camera.main.transform;
        } else {
					Debug.LogWarning(
                "Warning: no main camera found. Third person character needs a Camera tagged \"MainCamera\", for camera-relative controls.", gameObject);
            // we use self-relative controls in this case, which may be confusing for some firstpersons
        }

       
    }


    // Update is called once per frame
    private void Update()
    {
        // Jump is latched here in Update because button-down is only true for one frame, which
        // FixedUpdate could miss; it stays true until FixedUpdate consumes it.
        if (!m_Jump)
        {
            m_Jump = CnInputManager.GetButtonDown("Jump");
        }
    }


    // Fixed update is called in sync with physics
    private void FixedUpdate()
     {
        // read inputs
		float h = 0;
		float v = 0;
	
	    h = CnInputManager.GetAxis("Horizontal");
        v = CnInputManager.GetAxis("Vertical");
        
        bool crouch = Input.GetKey(KeyCode.C);

        // calculate move direction to pass to character
        if (m_Cam != null)
        {
            // calculate camera relative direction to move:
            m_CamForward = Vector3.Scale(m_Cam.forward, new Vector3(1, 0, 1)).normalized;
            // Forward is flattened onto the XZ plane and normalized, so camera pitch never slows
            // or lifts the movement.
            m_Move = v*m_CamForward + h*m_Cam.right;
        }
        else
        {
            // we use world-relative directions in the case of no main camera
            m_Move = v*Vector3.forward + h*Vector3.right;
        }
		// walk speed multiplier
	    if (Input.GetKey(KeyCode.LeftShift)) m_Move *= 0.5f;
		// Both modifiers can stack: Shift then Control gives 0.5 * 2.5 = 1.25 times the input.
		if(Input.GetKey(KeyCode.LeftControl))
		{
			m_Move *= 2.5f;
		}

      

        // pass all parameters to the character control script
        m_Character.Move(m_Move, crouch, m_Jump);
        // Cleared after Move so one press yields exactly one jump.
        m_Jump = false;
    }
}
