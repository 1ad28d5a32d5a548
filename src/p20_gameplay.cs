/*
 * On Awake, forces level mode 2 and activates only that entry of ARRAY_MAIN. It then activates
 * only the child of that entry that matches the saved level number.
 */
using UnityEngine;
using UnityEngine.UI;

public class p20_gameplay : MonoBehaviour
{
    public GameObject[] ARRAY_MAIN;
    private GameObject mainLevels;
    [System.Serializable]
    public struct timer
    {
        public float[] timeArray;
    }
    public timer[] TimerA;
    public TimeController TimeCont;
	
    void Awake()
    {
        // Writing statics_ first makes mode 2 visible to any other reader of LEVELS_MODE.
        statics_.LEVELS_MODE = 2;
        int currentLevelMODE = statics_.LEVELS_MODE;
        for (int i = 0; i < ARRAY_MAIN.Length; i++)
        {
            if (i == currentLevelMODE)
            {
                ARRAY_MAIN[i].SetActive(true);
                mainLevels = ARRAY_MAIN[i];
            }
            else
            {
                ARRAY_MAIN[i].SetActive(false);
            }
        }
        int lvlNum = playerPrefz.getCurrentLevel();
        // Saved levels count from 1 while children count from 0: level 3 turns on child index 2,
        // and a saved 0 leaves every child inactive.
        for (int i = 0; i < mainLevels.transform.childCount; i++)
        {
            if (i == lvlNum - 1)
            {
                mainLevels.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {

                mainLevels.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {

    }
}
