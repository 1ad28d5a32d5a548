/*
 * Applies saved car, rim and paint choices to this object's children, according to select_type.
 * For a car, Awake turns on the child at the saved index. Outside the selection scene it marks
 * that child as the player, strips its MapMarker and passes it to GameController through
 * setNewCar, while the other children lose their health bar reference. Start then applies the rim
 * or the paint, and tyre_j and paint_j change and save either one at run time. When optional is
 * set, optional_int is written to prefs before they are read.
 */
using CnControls;
using UnityEngine;


public class custom_options_prefs : MonoBehaviour {

    public bool selection_scene;
    [Header("Car Selection:")]
    public GameObject carCam;
    public enum type { wheel, paintJob, car }
    public type select_type;
    
    [Header("Paint Job:")]
    public Renderer rend;//for changing car paintjob
    
    
    void Awake () {

        rend = GetComponent<Renderer>();

        if (select_type == type.car)
        {
            if (optional)
            {
                playerPrefz.setCar(optional_int);
            }

            int val = playerPrefz.getCar();
            // Only the child at the saved index is turned on here. The other children keep
            // whatever active state the scene gave them.
            for (int i = 0; i < transform.childCount; i++)
            {
                if (i == val)
                {

                    transform.gameObject.transform.GetChild(i).gameObject.SetActive(true);
                    if (!selection_scene)
                    {
                        transform.gameObject.transform.GetChild(i).GetComponentInChildren<detect_enemy>().M_I_PROTAGONIST = true;
                        transform.gameObject.transform.GetChild(i).GetComponent<health_script>().Protagonist = true;
                        transform.gameObject.transform.GetChild(i).GetComponent<health_script>()._type = health_script.types.protagonist;
                        if (transform.gameObject.transform.GetChild(i).GetComponent<MapMarker>())
                        {
                            transform.gameObject.transform.GetChild(i).GetComponent<MapMarker>().isActive = false;
                            // isActive is cleared first because Destroy removes the component only
                            // at the end of the frame.
                            Destroy(transform.gameObject.transform.GetChild(i).GetComponent<MapMarker>());
                        }
                        // Sent by method name to the object named GameController, with the chosen
                        // car's Transform as the argument.
                        GameObject.Find("GameController").SendMessage("setNewCar", transform.gameObject.transform.GetChild(i));
                    }
                }
                else
                {
                    if(!selection_scene)transform.gameObject.transform.GetChild(i).GetComponent<health_script>().HEALTH_BAR = null;
                }
            }
        }
        



	}
    void Start()
    {
        if (!selection_scene)
        {
            // This runs for every select_type, so a car or paint object with optional set also
            // writes the rim pref.
            if (optional)
            {
                playerPrefz.setRIM(optional_int);
            }

            if (select_type == type.wheel)
            {
                // Shows only the child at the saved rim index. If the saved index is outside the
                // child range, every child is hidden.
                int val = playerPrefz.getRIM();
                for (int i = 0; i < transform.childCount; i++)
                {
                    if (i == val)
                    {
                        transform.gameObject.transform.GetChild(i).gameObject.SetActive(true);
                    }
                    else {
                        transform.gameObject.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }

            if (select_type == type.paintJob)
            {
                if (optional)
                {
                    playerPrefz.setPaintJob(optional_int);
                }
                
                
                Material[] localMat = rend.materials;
               // Works on a copy of the material in slot pr_index, so only this renderer changes.
               // The saved paint index selects p_texture when texture_ is set, or p_color
               // otherwise.
               Material newMat = new Material(localMat[pr_index]);

                int index_pr = playerPrefz.getPaintJob();
                if (texture_)
                {
                    newMat.mainTexture = p_texture[index_pr];
                }
                else
                {
                    newMat.color = p_color[index_pr];
                }
                localMat[pr_index] = newMat;
                rend.materials = localMat;
            }
        }
	}

	void Update () {
	
	}

    /// <summary>
    /// Does nothing unless this object is a wheel selector. Otherwise it saves val and shows child
    /// val alone, as Start does.
    /// </summary>
    public void tyre_j(int val) {
        if (select_type == type.wheel)
        {
            playerPrefz.setRIM(val);
            for (int i = 0; i < transform.childCount; i++)
            {
                if (i == val)
                {
                    transform.gameObject.transform.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    transform.gameObject.transform.GetChild(i).gameObject.SetActive(false);
                }
            }

        }
    }

    /// <summary>
    /// Does nothing unless this object is a paint selector. Otherwise it saves val and applies
    /// texture or colour val to slot pr_index, as Start does.
    /// </summary>
    public void paint_j(int val) {
        if (select_type == type.paintJob)
        {
            playerPrefz.setPaintJob(val);

            int index = val;
            Material[] localMat = rend.materials;
            Material newMat = new Material(localMat[pr_index]);
            if (texture_) newMat.mainTexture = p_texture[index];
            else newMat.color = p_color[index];
            localMat[pr_index] = newMat;
            rend.materials = localMat;
        }
    }
    
    public void Change() {

    }

    [Header("Only for checking:")]
    public bool optional;
    public int optional_int;


    //for paint job
    public int pr_index;
    public Color[] p_color;
    public bool texture_;
    public Texture[] p_texture;

    const int total_cars = 3;
    const int total_paint = 3;
    const int total_rim = 5;

}
