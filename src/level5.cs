/*
 * Plays a scripted intro. Start shows the plugs camera, and heroRun switches to the hero camera
 * and tweens animHero to refP. On arrival, on1 gives the hero physics, opens the parachute, moves
 * the camera to camRef2 and starts the plane moving. Five seconds later, on2 sets player mode 3,
 * shows the controls and places MAINHERO at Pos55.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;



public class level5 : MonoBehaviour
{
    public GameObject CameraPlugs, CameraHero;
    public GameObject animHero;
    public GameObject backParachute, Parachute;
    public float speed = 5.0f;
    public Transform refP;
    public GameObject camRef1, camRef2, PLANE;
    bool ishara;
    public GameObject MAINHERO;
    // Start is called before the first frame update
    void Start()
    {
        CameraPlugs.SetActive(true);

    }
    public void heroRun()
    {
        CameraPlugs.SetActive(false);
        CameraHero.SetActive(true);
        iTween.MoveTo(animHero, iTween.Hash("position", refP.position, "speed", speed, "easetype", iTween.EaseType.linear, "oncomplete", "on1", "oncompletetarget", gameObject));
    }
    void on1()
    {
        animHero.GetComponent<Rigidbody>().isKinematic = false;
        CameraHero.transform.position = camRef2.transform.position;
        CameraHero.transform.rotation = camRef2.transform.rotation;
        backParachute.SetActive(false);
        Parachute.SetActive(true);
        ishara = true;
        Invoke("on2", 5.0f);
    }
    void on2()
    {
        CameraHero.SetActive(false);
        GamePlayUIController.playerMode = 3;
        GameObject.Find("GamePlayUIController").GetComponent<GamePlayUIController>().ShowControls();
        MAINHERO.transform.position = GameObject.Find("Pos55").transform.position;
        MAINHERO.GetComponent<Rigidbody>().isKinematic = false;

    }
    void Update()
    {
        if (ishara)
        {
            // The step is scaled by timeScale, not deltaTime, so the plane moves 0.1 units per
            // frame and its speed depends on frame rate.
            PLANE.transform.Translate(Vector3.forward * 0.1f * Time.timeScale);
        }
    }
}
