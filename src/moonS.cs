/*
 * Shrinks this object once, then makes it collectable. The first this1 call scales it to a
 * hundredth of its size over 10 s. When the scale finishes, recover adds a trigger BoxCollider,
 * makes the SphereCollider a trigger and sets small. From then on, a Player-tagged collider
 * entering calls Win on GamePlayController.
 */
using UnityEngine;

public class moonS : MonoBehaviour {

    bool onc1;
    bool onc2;
    bool small;

	// Use this for initialization
	void Start () {
	
	}

    public void this1() {
        if (!onc1)
        {
            onc1 = true;
            // Uses the x scale for all three axes. An x of 50 gives 0.5 on each.
            float scale = gameObject.transform.localScale.x / 100.0f;
            iTween.ScaleTo(gameObject, iTween.Hash("x", scale, "y", scale, "z", scale, "time", 10.0f, "easetype", iTween.EaseType.linear, "isLocal", true, "oncomplete", "recover", "oncompletetarget", gameObject));
        }
    }

    void recover() {
        if (!onc2)
        {
            onc2 = true;
            gameObject.AddComponent<BoxCollider>();
            GetComponent<BoxCollider>().isTrigger = true;
            GetComponent<SphereCollider>().isTrigger = true;
            small = true;
        }
    }

    void OnTriggerEnter(Collider other) {
        // Before the shrink ends, small is false and contact is ignored.
        if (other.tag == "Player" && small)
        {
            GameObject.Find("GameController").GetComponent<GamePlayController>().Win();
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
