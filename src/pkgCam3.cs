/*
 * Runs a gate cutscene. init waits three seconds, then OpenTheGate shows the camera and hero2,
 * swings the gate and walks hero2 12 units along z while next1 runs the timeline. After 3.5 s,
 * player3 replaces hero2 and the camera jumps to camRef3. Door3 rises 2 units over 3 s starting
 * 7.5 s later, and the level is won 5 s after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class pkgCam3 : MonoBehaviour
{
    public GameObject CAM, Gate;
    public float GateAngle;
    public GameObject hero2;
    public Transform camRef3;
    public GameObject player3;
    public GameObject door3;
     void Start()
    {
        
    }

    public void init()
    {
        Invoke("OpenTheGate", 3.0f);

    }
    public void OpenTheGate()
    {
        CAM.SetActive(true);
        hero2.SetActive(true);
        iTween.RotateTo(Gate, iTween.Hash("y", GateAngle, "time", 1.0f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(hero2, iTween.Hash("z", hero2.transform.position.z + 12, "speed", 2.0f, "easetype", iTween.EaseType.linear));
        StartCoroutine(next1());
    }
    IEnumerator next1()
    {
        yield return new WaitForSeconds(3.5f);
        hero2.SetActive(false);
        player3.SetActive(true);
        CAM.transform.position = camRef3.position;
         CAM.transform.rotation = camRef3.rotation;
        // Zeroes door3's local x and y but keeps z, before the door is raised.
        door3.transform.localPosition = new Vector3(0, 0, door3.transform.localPosition.z);
        yield return new WaitForSeconds(7.5f);
        iTween.MoveTo(door3, iTween.Hash("y", door3.transform.position.y + 2, "time", 3.0f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(5f);
        level3C();
    }
    void level3C()
    {
        GameObject.Find("GameController").GetComponent<GamePlayController>().Win();
    }
    void Update()
    {
        
    }
}
