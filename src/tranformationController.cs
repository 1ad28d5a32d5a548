/*
 * Swaps between a vehicle form and a character form when F is pressed, playing a transition
 * animation between them. Update starts the transform coroutine unless keypressed shows one is
 * already running. The coroutine hides the current form, places and rotates the animation object
 * to match it, waits transformDelay seconds, then activates the other form and its control set.
 * transformerMode records the active form: true means the character is active and the next press
 * turns it into the vehicle. After each swap the camera and map singletons are pointed at the new
 * form's transform, and Start points them at the vehicle, so the vehicle is expected to be active
 * first.
 */
using UnityEngine;
using System.Collections;
using ControlFreak2;

public class tranformationController : MonoBehaviour
{

    public Animator transformationAnim;
    public float transformDelay = 3f;
    public GameObject vehicleObject;
    public GameObject playerObject;
    [Space(10)]
    public GameObject vehicleControls;
    public GameObject playerControls;
    [Space(10)]
    public bool transformerMode;
    public bool keypressed;



    public Vector3 offset;
    // Use this for initialization
    void Start()
    {
        ThirdPersonOrbitCamBasic.instance.player = vehicleObject.transform;
        MapCanvasController.instance.playerTransform = vehicleObject.transform;
    }

    // Update is called once per frame
    void Update()
    {

        if (CF2Input.GetKeyDown(KeyCode.F))
        {
            // keypressed stays true for the whole coroutine, so presses during the animation are
            // ignored instead of starting a second overlapping swap.
            if (keypressed)
                return;

            StartCoroutine(transform());
        }
    }

    public IEnumerator transform()
    {
        keypressed = true;
        if (transformerMode)
        {
            playerObject.SetActive(false);
            transformationAnim.gameObject.SetActive(true);
            // The vehicle keeps its own height and takes only x and z from the character, so it is
            // not placed at the character's height.
            transformationAnim.gameObject.transform.position = vehicleObject.transform.position =
                new Vector3(playerObject.transform.position.x, vehicleObject.transform.position.y, playerObject.transform.position.z);

            vehicleObject.transform.rotation = playerObject.transform.rotation;
            transformationAnim.gameObject.transform.rotation = playerObject.transform.rotation;
            transformationAnim.Play("TransformToVehicle");
            // During this wait neither form is active and the old control set is still enabled;
            // controls switch only afterwards.
            yield return new WaitForSeconds(transformDelay);
            vehicleObject.SetActive(true);
            vehicleControls.SetActive(true);
            playerControls.SetActive(false);
            transformationAnim.gameObject.SetActive(false);
            transformerMode = false;
            ThirdPersonOrbitCamBasic.instance.player = vehicleObject.transform;
            MapCanvasController.instance.playerTransform = vehicleObject.transform;
        }
        else
        {
            vehicleObject.SetActive(false);
            transformationAnim.gameObject.SetActive(true);
            // Here the character takes the vehicle's full position, height included, unlike the
            // opposite swap.
            playerObject.transform.position = transformationAnim.gameObject.transform.position = new Vector3(vehicleObject.transform.position.x, vehicleObject.transform.position.y, vehicleObject.transform.position.z);
            playerObject.transform.rotation = transformationAnim.gameObject.transform.rotation = vehicleObject.transform.rotation;
            transformationAnim.Play("TransformToMan");
            yield return new WaitForSeconds(transformDelay);
            playerObject.SetActive(true);
            transformationAnim.gameObject.SetActive(false);
            vehicleControls.SetActive(false);
            playerControls.SetActive(true);
            transformerMode = true;
            ThirdPersonOrbitCamBasic.instance.player = playerObject.transform;
            MapCanvasController.instance.playerTransform = playerObject.transform;
        }
        // Cleared only after the swap finishes, which lets the next F press through.
        keypressed = false;

    }
}
