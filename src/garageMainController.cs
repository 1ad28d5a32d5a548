/*
 * Switches the garage UI between the main canvas and one section, pairing each mainSubObjects
 * entry with the objectSets entry at the same index.
 */
using System.Collections.Generic;
using UnityEngine;


public class garageMainController : MonoBehaviour
{ 
    public GameObject mainCanvas;
    public GameObject[] mainSubObjects;
    public List<GameObject> objectSets;
    void Start()
    {
        mainCanvas.SetActive(true);
    }
    void  Update()
    {
    }
    private void back()
    {
        mainCanvas.SetActive(true);
    }
    public void buttonSub(int i)
    {
        mainCanvas.SetActive(false);
        // The loop bound comes from mainSubObjects, so objectSets needs at least as many entries;
        // an i outside the range hides every section.
        for (int j = 0; j < mainSubObjects.Length; j++)
        {
            if (j == i)
            {
                objectSets[j].SetActive(true);
                mainSubObjects[j].SetActive(true);
            }
            else
            {
                objectSets[j].SetActive(false);
                mainSubObjects[j].SetActive(false);
            }
        }
    }
}
