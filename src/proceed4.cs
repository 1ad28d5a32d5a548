/*
 * Fade transition zone: it stays hidden and without collision until init, and only the first
 * Player entry runs fd. fd ramps the grad image's alpha up over 255 steps. If PilotKill has set
 * task to 10, it then shows heroAnim and hides the pilot and the grab animation; otherwise it
 * moves the object named hero to pos. The alpha then ramps back down, and the task 10 path ends
 * with Win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class proceed4 : MonoBehaviour
{
    public GameObject grad;
    public Transform pos;
    bool once;
    Color orig;
    public GameObject grabANIM, heroAnim;
    bool pilot_bool;
    public GameObject camerap, pilot;
    int task;
    void Start()
    {
        // The original colour is saved so the fades change only its alpha.
        orig = grad.GetComponent<Image>().color;
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<MeshRenderer>().enabled = false;
        grad.SetActive(false);
    }
    public void init()
    {
        GetComponent<BoxCollider>().enabled = true;
        GetComponent<MeshRenderer>().enabled = true;
    }
    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            if (!once)
            {
                once = true;
                print(other.name);
                FADE();
            }
        }
    }
    public void FADE()
    {
        StartCoroutine(fd());
    }
    IEnumerator fd()
    {
        yield return new WaitForSeconds(0.1f);
        grad.GetComponent<Image>().color = new Color(orig.r, orig.g, orig.b, 1);
        grad.SetActive(true);
        // There are 255 waits of 0.01 s each, so each ramp takes at least about 2.55 s plus any
        // frame delay.
        for (int i = 0; i < 255; i++)
        {
            grad.GetComponent<Image>().color = new Color(orig.r, orig.g, orig.b, i / 255f);
            yield return new WaitForSeconds(.01f);
        }
        if (task == 10)
        {
            heroAnim.SetActive(true);
            pilot.SetActive(false);
            grabANIM.SetActive(false);
        }
        else
        {
            GameObject.Find("hero").transform.position = pos.position;
            GameObject.Find("hero").transform.rotation = pos.rotation;
        }
        for (int i = 255; i >= 0; i--)
        {
            grad.GetComponent<Image>().color = new Color(orig.r, orig.g, orig.b, i / 255f);
            yield return new WaitForSeconds(.01f);
        }
        grad.gameObject.SetActive(false);
        if (task == 10)
        {
            yield return new WaitForSeconds(3.1f);
            level3C();
        }




    }
    public void PilotKill()
    {
        if (!pilot_bool)
        {
            pilot_bool = true;
            StartCoroutine(pilotScene());
        }
    }
    IEnumerator pilotScene()
    {
        yield return new WaitForSeconds(0.1f);
        camerap.SetActive(true);
        pilot.GetComponent<Animator>().Play("un");
        // task is set before fd starts, so the branches after the fade-in take the pilot path.
        task = 10;
        StartCoroutine(fd());
        // Moves the controller's player 10000 units along every axis while the grab animation
        // plays.
        GameObject.Find("GameController").GetComponent<GamePlayController>().PLAYER.transform.position = Vector3.one * 10000;
        grabANIM.SetActive(true);

    }
    void level3C()
    {
        GameObject.Find("GameController").GetComponent<GamePlayController>().Win();
    }
}
