/*
 * Plays a closing sequence and gates the end of the level. Start1 runs move1, which raises each
 * piece in turn, spins and collapses MAIN_ROT, then glides camera1 to cam2ref while both doors
 * swing open, and finally turns that camera off. checkEnemy reveals the finishing arrow and
 * trigger from its fourth call on. endMachine acts only once, lighting FLAME after tfire seconds
 * and calling Win six seconds after the call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class finalRoom : MonoBehaviour
{
    public Transform cam1ref;
    public Transform cam2ref;
    public GameObject camera1;

    public GameObject[] pieces;
    public GameObject MAIN_ROT;
    public GameObject door1,door2;

    public float yPos;

    private int enemyCount;
    public GameObject F_ARROW;
    public GameObject F_TRIG;

    // Start is called before the first frame update
    void Start()
    {
        F_ARROW.SetActive(false);
        F_TRIG.SetActive(false);
    }

    public void Start1()
    {
        // Restarting cancels any sequence still running, so two runs cannot interleave.
        StopAllCoroutines();
        camera1.SetActive(true);
        StartCoroutine(move1());
    }
    private IEnumerator move1()
    {
        yield return new WaitForSeconds(.1f);
        for(int a = 0; a < pieces.Length; a++)
        {
            pieces[a].SetActive(true);
            iTween.MoveTo(pieces[a], iTween.Hash("y", yPos , "time", 1f, "easetype", iTween.EaseType.linear, "isLocal", true));
            // Pieces rise one per second, so the sequence lasts pieces.Length plus about 8.1
            // seconds; five pieces take about 13.1 s.
            yield return new WaitForSeconds(1f);
        }
        iTween.RotateTo(MAIN_ROT, iTween.Hash("z", 2000, "time", 2f, "easetype", iTween.EaseType.linear, "isLocal", true));
        yield return new WaitForSeconds(1f);
        // Only x and y go to zero, and this starts while the 2 s spin is still running.
        iTween.ScaleTo(MAIN_ROT, iTween.Hash("x", 0, "y", 0, "time", 1f, "easetype", iTween.EaseType.linear, "isLocal", true));

        yield return new WaitForSeconds(1f);

        iTween.MoveTo(camera1, iTween.Hash("position", cam2ref.position, "time", 6f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(door1, iTween.Hash("y", 90, "time", 3f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(door2, iTween.Hash("y", -90, "time", 3f, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(6f);
        camera1.SetActive(false);
    }

    public void checkEnemy()
    {
        enemyCount++;
        if (enemyCount > 3)
        {
            F_ARROW.SetActive(true);
            F_TRIG.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private bool once;
    public GameObject FLAME;
    public float tfire = 5f;
    public void endMachine()
    {
        if (!once)
        {
            once = true;
            Invoke("fire1", tfire);
            // Win is timed from the call, not from the flame, so a tfire above 6 triggers Win
            // before the flame appears.
            Invoke("bhago", 6f);
        }
    }
    private void fire1()
    {
        FLAME.SetActive(true);
    }
    private void bhago()
    {
        GameObject.Find("GameController").GetComponent<GamePlayController>().Win();
    }
}
