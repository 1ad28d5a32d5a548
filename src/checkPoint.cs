/*
 * Places rings that the player swims through, along the shared AI_POINTS waypoints. A normal ring
 * moves to the next waypoint each time the player enters it. Once enough rings are collected, it
 * hides itself, sets the static final flag and shows the final ring. The final ring sits on the
 * last counted waypoint and counts VIL-tagged rivals reaching it in the static rank. When the
 * player enters it, it reports that rank and completes the level. Timing matters: init runs at 0.2
 * s and positioning at 1 s, after AI_POINTS.Awake has filled the list.
 */
using UnityEngine;

public class checkPoint : MonoBehaviour {
    public static int number_of_checkpoints = 9;
    private int checkpointsCollected;
    static bool final;


    public bool FINAL_RING;
    public GameObject FINAL_RING_GO;
    int index;
    private bool decider_of_your_win;
    static int rank = 1;
    bool once;
    void Start () {
        // The final ring resets the statics shared by every checkPoint instance, so each level
        // starts at rank 1 with final cleared.
        if (FINAL_RING)
        {
            rank = 1;
            final = false;
        }
        else
        {
            Invoke("setNewPoint",1f);
            Invoke("init", 0.2f);
        }
        Invoke("setFinalPoint",1f);
    }
    void setFinalPoint()
    {
        if (FINAL_RING)
        {
            transform.position = AI_POINTS.points_list_static[number_of_checkpoints - 1].transform.position;
            transform.rotation = AI_POINTS.points_list_static[number_of_checkpoints - 1].transform.rotation;
        }
        
    }
    void init()
    {
        number_of_checkpoints = playerPrefz.getCurrentLevel() == 1 ? 8 : 9;
    }
    void setNewPoint()
    {
        // With 9 checkpoints the switch happens once 8 rings are collected; on level 1, init sets
        // the count to 8, so 7 are needed.
        if (checkpointsCollected >= number_of_checkpoints - 1)
        {
            gameObject.GetComponent<Renderer>().material.color = new Color(1, 0, 0, 0.3f);
            final = true;
            FINAL_RING_GO.GetComponent<MeshRenderer>().enabled = true;
            gameObject.SetActive(false);
            // FINAL_RING SWITCH
        }
        else
        {
            gameObject.transform.position = AI_POINTS.points_list_static[index].transform.position;
            gameObject.transform.rotation = AI_POINTS.points_list_static[index].transform.rotation;
        }
        // The first placement at index 0 and any wrap back to 0 are not counted.
        if (index != 0) GamePlayController.RINGS_COLLECTED++;

    }
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            if (final && FINAL_RING)
            {
                if (!once)
                {
                    GetComponent<MeshRenderer>().enabled = false;
                    GetComponent<BoxCollider>().enabled = false;
                    once = true;
                    check_win();
                }

            }// end level
            else if (!FINAL_RING)
            {
                checkpointsCollected++;
                index++;
                if (index >= AI_POINTS.points_list_static.Length) index = 0;
                setNewPoint();
            }
        }
        if (other.tag == "VIL")
        {
            if (FINAL_RING)
            {
                rank++;
                decider_of_your_win = true;
            }    
        }
    }
    void check_win()
    {
        GamePlayController.rank = rank;
        GameObject.Find("GameController").GetComponent<GamePlayController>().END_CHECKPOINTS_LEVEL_COMPLETE();
    }
}
