/*
 * Runs a wanted-level chase. At level start it activates and places policemen, raises heat and
 * shows a flashing star. Every fifth LateUpdate it compares each policeman's distance to the
 * protagonist to decide whether the player has evaded. Evasion hides the stars, deactivates all
 * policemen and army men, and calls Win when statics_.objective_complete is set. Start must size
 * distanceP from POLICEMEN before the first check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class chaseManager : MonoBehaviour
{
    public GameObject PROTAGONIST;
    public GameObject[] POLICEMEN;
    public GameObject[] ARMYMEN;
    public int heat;
    // heat increases as you kill more armymen 
    // starts with 0
    // 1 - angry - all police men chase you
    // 2 - wrath - police men + army chase you
    public GameObject police_star;
    public GameObject army_star;
    public Transform pivot_spawn;

    private bool toEvade;
    private int count;
    private float[] distanceP;
    private int lose_heat;
    private bool check_heat;
    private bool stopNow;
    // Start is called before the first frame update
    void Start()
    {
        stars_off();
        off_all();
        distanceP = new float[POLICEMEN.Length];
    }
    void stars_off()
    {
        if (police_star.GetComponent<iTween>())
        {
            iTween.Pause(police_star);
        }
        if (army_star.GetComponent<iTween>())
        {
            iTween.Pause(army_star);
        }
        police_star.SetActive(false);
        army_star.SetActive(false);
    }
    void off_all()
    {
        for(int a = 0; a < POLICEMEN.Length; a++)
        {
            POLICEMEN[a].SetActive(false);
        }
        for(int a = 0; a < ARMYMEN.Length; a++)
        {
            ARMYMEN[a].SetActive(false);
        }
    }
    void LateUpdate()
    {
        count++;
        // Distance checks run only on every fifth frame, for example frames 5, 10 and 15.
        if(count % 5 == 0)
        {
            checkDistances();
        }
    }
    public void level_init_ALL()
    {
        if(playerPrefz.getCurrentLevel() == 1)
        {
            toEvade = true;
            POLICEMEN[0].SetActive(true);
            setHeat(1);

        }else if(playerPrefz.getCurrentLevel() == 2)
        {
            toEvade = true;
            POLICEMEN[0].SetActive(true);
            setHeat(1);
            // Level 2 places the first four policemen, so POLICEMEN needs at least four entries;
            // each goes to the first grandchild of the matching pivot_spawn child.
            for(int a = 0; a < 4; a++)
			{
				if(POLICEMEN[a])
				{
				POLICEMEN[a].transform.position = pivot_spawn.transform.GetChild(a).GetChild(0).position;
				POLICEMEN[a].SetActive(true);
				
            UnityEngine.AI.NavMeshHit hit;
            // Snaps the spawn to the nearest navigation mesh point within 10 units; if none is
            // found, the raw spawn position is kept.
            if (UnityEngine.AI.NavMesh.SamplePosition(pivot_spawn.transform.GetChild(a).GetChild(0).position, out hit, 10.0f, UnityEngine.AI.NavMesh.AllAreas))
            {
                    POLICEMEN[a].transform.position = hit.position;
					print("called");
            }
			}
            
			}
        }
        else if (playerPrefz.getCurrentLevel() == 3)
        {
            
        }
    }
    void setHeat(int i)
    {
        heat = i;
        if (i == 1)
        {
            police_star.SetActive(true);
            iTween.Resume(police_star);
            // Stopping earlier coroutines restarts the 5 s timer, so the star animates for 5 s
            // after the latest heat raise.
            StopAllCoroutines();
            StartCoroutine(starEffectOff(police_star));
        }
    }
    IEnumerator starEffectOff(GameObject star)
    {
        yield return new WaitForSeconds(5);
        iTween.Pause(star);
    }
    void checkDistances()
    {
        if (heat == 1)
        {
            lose_heat = 0;
            for(int a = 0; a < POLICEMEN.Length; a++)
            {
                distanceP[a] = Vector3.Distance(POLICEMEN[a].transform.position, PROTAGONIST.transform.position);
                // A policeman farther than 70 counts toward losing heat; one closer than 20 sets
                // check_heat, which nothing here clears afterwards.
                if (distanceP[a] > 70)
                {
                    lose_heat++;
                }else if (distanceP[a] < 20)
                {
                    check_heat = true;
                }
            }
            // Every policeman, active or not, must be beyond 70 units at once, after one came
            // within 20 at an earlier check. Three policemen at 80, 90 and 75 give lose_heat 3, so
            // heat drops to 0.
            if (lose_heat >= POLICEMEN.Length && check_heat)
            {
                heat = 0;
                success_();
            }
        }
    }
    void success_()
    {
        stars_off();
        off_all();
        print("EVADED");
        if (statics_.objective_complete)
        {
            // Needs a player_controller on this same GameObject.
            GetComponent<player_controller>().mainScript.Win();
        }
    }
    void checkThis()
    {
                                        UnityEngine.AI.NavMeshHit hit;
                                        if (UnityEngine.AI.NavMesh.SamplePosition(pivot_spawn.transform.GetChild(0).position, out hit, 100.0f, UnityEngine.AI.NavMesh.AllAreas))
                                        {
											POLICEMEN[0].SetActive(true);
											print("gotPos");
                                            pivot_spawn.transform.GetChild(0).position = hit.position;
                                            POLICEMEN[0].transform.position = hit.position;
                                        }
										if(!stopNow)
										{
                                        // Retries by name every 2 s for as long as stopNow stays
                                        // false.
                                        Invoke("checkThis", 2.0f);
										}
    }
}
