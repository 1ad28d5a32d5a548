/*
 * Opens a box. OPEN_NOW tilts each side to 80 degrees on x over 1.5 s, hides the off1 objects and
 * turns off the map marker. It then either spawns the map or moves the mission text onto the box.
 */
using UnityEngine;

public class mapInBox : MonoBehaviour
{
	
    public bool consistMap;
    public Transform[] sides;
    public Transform[] off1;
    public GameObject mapPrefab;
    public Transform mapPrefabTransform;
    public GameObject text_decoy;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OPEN_NOW()
    {
        for(int a = 0; a < sides.Length; a++)
        {
            iTween.RotateTo(sides[a].gameObject, iTween.Hash("x", 80.0f, "time", 1.5f, "easetype", iTween.EaseType.linear));
        }
        for(int a = 0; a < off1.Length; a++)
        {
            off1[a].gameObject.SetActive(false);
        }

        if (consistMap)
        {
            mapss();
        }
        else
        {
            // consists mission text
            text_decoy.transform.position = transform.position;
            text_decoy.transform.rotation = transform.rotation;
        }
        GetComponent<MapMarker>().isActive = false;

    }

    void mapss()
    {
        // The object named "shiner" is moved to the map spot only when one exists.
        if (GameObject.Find("shiner"))
        {
            GameObject.Find("shiner").transform.position = mapPrefabTransform.position;
            GameObject.Find("shiner").transform.rotation = mapPrefabTransform.rotation;
        }
        GameObject go = Instantiate(mapPrefab, mapPrefabTransform.position, mapPrefabTransform.rotation);
        int currentLevel = playerPrefz.getCurrentLevel();
        // off all levels except that of the currentLevel
        for(int i = 0; i < 4;i++)
        {
            // Of the first four children, only the one at currentLevel - 1 stays active. For level
            // 2, child 1 is kept and 0, 2 and 3 are hidden; the prefab needs at least four
            // children.
            if(i == currentLevel - 1)
            {
                continue;
            }
            go.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
