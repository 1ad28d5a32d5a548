/*
 * Multi-purpose trigger zone whose behaviour depends on the route number set on it. When the
 * Player enters, routes 2017 and 1918 win the level, and 1981 shows the parent ATM controls once.
 * Route 5001 snaps the player to this spot, plays talking animations on both and wins after 7.5 s.
 * A jumper entering route 6 plays jump, and a guard entering route 11 or 12 sets level2's static
 * route flags and calls Rout1 or Rout2 on the object named level2_script.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class trigger1 : MonoBehaviour
{
    public int route;
    bool once;
    void Start()
    {

    }
    void Update1()
    {

    }
    public void AddCollider()
    {
        gameObject.AddComponent<SphereCollider>();
    }
    void WIN_()
    {
        GameObject.Find("GameController").GetComponent<GamePlayController>().Win();
    }
    void OnTriggerEnter(Collider other)
    {
        if (route == 2017 && other.tag == "Player")
        {
            GameObject.Find("GameController").GetComponent<GamePlayController>().Win();
        }
        if (other.tag == "Player")
        {
            if (route == 1)
            {
            }

            if (route == 1918)
            {
                GameObject.Find("GameController").GetComponent<GamePlayController>().Win();
                GetComponent<MeshRenderer>().enabled = false;
            }

            // once stops later entries from calling showControls again.
            if (route == 1981 && !once)
            {
                once = true;
                gameObject.transform.parent.GetComponent<ATM_CONTROLLER>().showControls();
            }
            if (route == 5001)
            {
                GetComponent<MeshRenderer>().enabled = false;
                gameObject.transform.parent.GetComponent<Animator>().Play("talking1");
                // Copies this trigger's position and rotation onto the player before its talking
                // animation plays.
                other.transform.position = gameObject.transform.position;
                other.transform.rotation = gameObject.transform.rotation;
                other.transform.GetComponent<player_multiples>().PLAY_A("talking2");
                Invoke("WIN_", 7.5f);
            }
        }
        if (other.tag == "jumper")
        {
            print("a211231231231u2i316231623987123987213");
            if (route == 6)
            {
                other.gameObject.GetComponent<Animator>().Play("jump");
            }
        }
        if (other.tag == "guard")
        {
            if (route == 11)
            {
                // Both statics are written together, so only one route flag is true.
                level2.route1 = true;
                level2.route2 = false;
                GameObject.Find("level2_script").GetComponent<level2>().Rout1();
            }
            else if (route == 12)
            {
                level2.route1 = false;
                level2.route2 = true;
                GameObject.Find("level2_script").GetComponent<level2>().Rout2();
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            if (route == 1)
            {
            }
        }
        if (other.tag == "kick" && route == 14)
        {


        }
    }
}
