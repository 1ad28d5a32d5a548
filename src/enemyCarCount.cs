/*
 * Sets up enemy cars at level 1. Awake turns on the first level × 4 children and gives each a
 * path, with index j wrapping after 5. Children below 5 start moving and get their first child
 * turned on. From 5 up, children only get random_z2. Level 1 gives 4 cars, children 0 to 3, all
 * moving. PATH_END then chains each car from path b1 through b5, and reaching the end of b5 stops
 * the car and reports a loss to robbery_l1.
 */
using UnityEngine;

public class enemyCarCount : MonoBehaviour {
	

	void Awake () {

        int levelLocal = playerPrefz.getCurrentLevel();
        int car_num = levelLocal * 4;



        if (levelLocal == 1)
        {
            for (int i = 0; i < (car_num ); i++)
            {
                int j = i;
                if (i >=  5)
                {
                    j = i - 5;
                }

                transform.GetChild(i).gameObject.SetActive(true);
                transform.GetChild(i).GetComponent<hoMove>().SetPath(paths[j]);
                if (i >= 5)
                {
                    transform.GetChild(i).GetComponent<hoMove>().random_z2 = true;
                }
                else {
                    transform.GetChild(i).GetComponent<hoMove>().StartMove();
                    enableIT(transform.GetChild(i).gameObject);
                }

                
                
            }
        }


    }

    /// <summary>
    /// Turns on the car's first child.
    /// </summary>
    public static void enableIT(GameObject t) {
        if (t.transform.GetChild(0))
        {
            t.transform.GetChild(0).gameObject.SetActive(true);
        }

        
    }

    void startNow(Transform t ) {
        
    }

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// An unlisted path name does nothing, and the car stays where its path ended.
    /// </summary>
    public static void PATH_END(string pathName, hoMove ho) {
        if (pathName == "b1")
        {
            nex(ho, "b2");
        }
        else if (pathName == "b2") { nex(ho, "b3"); }
        else if (pathName == "b3") { nex(ho, "b4"); }
        else if (pathName == "b4") { nex(ho, "b5"); }
        else if (pathName == "b5") {
            ho.Stop();
            failByLosing();
        }
    }

    static void nex(hoMove ho, string nexS) {
        // Looks up the next path by object name on every hand-off.
        ho.SetPath(GameObject.Find(nexS).GetComponent<PathManager>());
        ho.StartMove();
    }


    static void failByLosing()
    {
        FindObjectOfType<robbery_l1>().othersReached();
    }

    public PathManager[] paths;
}
