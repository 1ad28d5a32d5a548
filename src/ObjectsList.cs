/*
 * Keeps a ring of up to 40 recently hit objects and shrinks each one as it is added. ADD stores
 * the object at currentIndex, wrapping to 0 once the index reaches 40, then calls
 * ShrinkCurrentObject. That method picks a shrink by the object's name or tag, plays a sound,
 * starts iTween scale tweens and advances the index. Tags carry state between calls: "effected"
 * and "PICKUP" block a second shrink, and recover resets restorable objects to "notEffected" when
 * their regrow tween ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ObjectsList : MonoBehaviour
{
    public int currentIndex;
    public GameObject[] LIST;
    // Start is called before the first frame update
    void Start()
    {
        LIST = new GameObject[40];//scale of 40 objects
    }
    public void ShrinkCurrentObject()
    {
        // An object already tagged "effected" or "PICKUP" is skipped, and because incrementIndex
        // is then not reached, the next ADD writes into the same slot.
        if (LIST[currentIndex].tag != "effected" && LIST[currentIndex].tag != "PICKUP")
        {
            // Child 1 of the object named "SOUNDS" holds the shrink sound; it is restarted only
            // when it is not already playing.
            if (!GameObject.Find("SOUNDS").transform.GetChild(1).GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find("SOUNDS").transform.GetChild(1).GetComponent<AudioSource>().Play();
            }
            Vector3 scale = LIST[currentIndex].transform.localScale;
            float fl = 10;
            if (LIST[currentIndex].name == "pickObj1")
            {
                GameObject go = LIST[currentIndex].transform.parent.gameObject;
                print(go.name);
                scale = go.transform.localScale;
                // The parent is tweened to an absolute uniform 0.2 over 2 s, whatever its earlier
                // scale, and no regrow tween is queued.
                float vv = 1 / 5f;
                iTween.ScaleTo(go, iTween.Hash("x", vv, "y", vv, "z", vv, "time", 2f, "easetype", iTween.EaseType.linear, "isLocal", true));
                statics_.effected_main = true;
                LIST[currentIndex].tag = "PICKUP";
            }
            else if (LIST[currentIndex].name == "pickObj2")
            {
                fl = 45;
                iTween.ScaleTo(LIST[currentIndex], iTween.Hash("x", scale.x / (fl), "y", scale.y / (fl), "z", scale.z / (fl), "time", 3f, "easetype", iTween.EaseType.linear, "isLocal", true));
                // The second tween waits 20 s, then restores the saved scale over 6 s and calls
                // recover on this component with the shrunk object. Example: a scale of 9 drops to
                // 0.2 by 3 s, holds until 20 s, then returns to 9.
                iTween.ScaleTo(LIST[currentIndex], iTween.Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", 6f, "delay", 20f, "easetype", iTween.EaseType.linear, "isLocal", true, "oncomplete", "recover", "oncompletetarget", gameObject, "oncompleteparams", LIST[currentIndex]));
                statics_.effected_main = true;
                LIST[currentIndex].tag = "PICKUP";

            }
            else if (LIST[currentIndex].name == "pickObj3")
            {
                fl = 40;
                iTween.ScaleTo(LIST[currentIndex], iTween.Hash("x", scale.x / (fl), "y", scale.y / (fl), "z", scale.z / (fl), "time", 3f, "easetype", iTween.EaseType.linear, "isLocal", true));
                iTween.ScaleTo(LIST[currentIndex], iTween.Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", 6f, "delay", 20f, "easetype", iTween.EaseType.linear, "isLocal", true, "oncomplete", "recover", "oncompletetarget", gameObject, "oncompleteparams", LIST[currentIndex]));
                statics_.effected_main = true;
                LIST[currentIndex].tag = "PICKUP";

            }
            else if (LIST[currentIndex].name == "pickObj4")
            {
                // The parent is scaled instead of the object, but recover still receives the
                // object, so the object's tag returns to "notEffected", not the parent's.
                scale = LIST[currentIndex].transform.parent.localScale;
                fl = 10;
                iTween.ScaleTo(LIST[currentIndex].transform.parent.gameObject, iTween.Hash("x", scale.x / (fl), "y", scale.y / (fl), "z", scale.z / (fl), "time", 2f, "easetype", iTween.EaseType.linear, "isLocal", true));
                iTween.ScaleTo(LIST[currentIndex].transform.parent.gameObject, iTween.Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", 6f, "delay", 20f, "easetype", iTween.EaseType.linear, "isLocal", true, "oncomplete", "recover", "oncompletetarget", gameObject, "oncompleteparams", LIST[currentIndex]));
                statics_.effected_main = true;
                LIST[currentIndex].tag = "PICKUP";

            }else if(LIST[currentIndex].tag == "army")
            {
                //DETAIL_MUTE :: disable his fire and make static
                fl = 10;
                // Army units shrink to a tenth and stop firing, with no regrow tween and an
                // unchanged tag, so a later ADD can shrink them again.
                iTween.ScaleTo(LIST[currentIndex], iTween.Hash("x", scale.x / (fl), "y", scale.y / (fl), "z", scale.z / (fl), "time", 3f, "easetype", iTween.EaseType.linear, "isLocal", true));
                LIST[currentIndex].GetComponent<enemy_controller>().setMuzzleFlash(false);
                LIST[currentIndex].GetComponent<enemy_controller>().SIEZE_FIRE = true;
                if (LIST[currentIndex].GetComponent<MapMarker>())
                {
                    LIST[currentIndex].GetComponent<MapMarker>().isActive = false;
                }
            }
            else
            {
                // Generic objects shrink to a tenth over 2 s, regrow over 2 s after a 10 s delay,
                // and recover then clears the "effected" tag.
                LIST[currentIndex].tag = "effected";
                iTween.ScaleTo(LIST[currentIndex], iTween.Hash("x", scale.x / (fl), "y", scale.y / (fl), "z", scale.z / (fl), "time", 2f, "easetype", iTween.EaseType.linear, "isLocal", true));
                iTween.ScaleTo(LIST[currentIndex], iTween.Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", 2f, "delay", 10f, "easetype", iTween.EaseType.linear, "isLocal", true, "oncomplete", "recover", "oncompletetarget", gameObject, "oncompleteparams", LIST[currentIndex]));
            }
            incrementIndex();
        }
    }
    void recover(GameObject obj)
    {
        obj.tag = "notEffected";
    }
    public void ADD(GameObject obj)
    {
        // Wrapping reuses the 40-slot array as a ring, overwriting the oldest entries.
        if (currentIndex >= 40) {
            print("reached");
            currentIndex = 0; }

        LIST[currentIndex] = obj;
        ShrinkCurrentObject();
    }
    public void incrementIndex()
    {
        currentIndex++;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
