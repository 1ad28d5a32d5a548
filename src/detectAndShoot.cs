/*
 * Fires a shrinking shot. A button press casts a ray from the mouse position; a hit object shrinks
 * to a tenth, or, if tagged "moon", is handed to its moonS component, while a trail and a line
 * renderer show the shot. Fired blocks new shots until FireR clears it one second later, whether
 * or not anything was hit. When the shrink tween ends, recover removes the SphereCollider and
 * calls trigger1.AddCollider.
 */
using UnityEngine;

public class detectAndShoot : MonoBehaviour
{
    public GameObject TRAIL;
    public Transform GenP;
    public GameObject WEAPON;
    private bool Fired;
    private bool PRESENT_;
    private Vector3 PRESENT_TARGET;
    public GameObject LineRenderer1;
    public LineRenderer LR;
    // Start is called before the first frame update
    void Start()
    {
    }
    private void positionLR()
    {
        LR.SetPosition(0, LineRenderer1.transform.position);
        LR.SetPosition(1, PRESENT_TARGET);
    }
    void Update()
    {
        if (CnControls.CnInputManager.GetButtonDown("b1"))
        {
            if (!Fired)
            {
                Fired = true;
                detectEnemies();
            }
        }
        // Runs every frame, steering the trail toward PRESENT_TARGET at 30 units per second and
        // refreshing the line endpoints.
        TRAIL.transform.LookAt(PRESENT_TARGET);
        TRAIL.transform.Translate(Vector3.forward * Time.deltaTime * 30);
        positionLR();
    }
    void detectEnemies()
    {
        RaycastHit rhit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        rhit = new RaycastHit();
        // Only colliders on layer 11 within 5000 units can be hit.
        if (Physics.Raycast(ray, out rhit, 5000, 1 << 11))
        {
            print(rhit.collider.gameObject);
            PRESENT_TARGET = rhit.point;
            TRAILER(rhit.collider.gameObject);
        }
        // if trail doesnt hit any object in 1 second
        Invoke("FireR",1);
    }
    void TRAILER(GameObject hitt)
    {
        WEAPON.transform.LookAt(PRESENT_TARGET);
        TRAIL.transform.position = GenP.position;
        TRAIL.transform.rotation = GenP.rotation;
        TRAIL.SetActive(true);
        if (hitt.tag != "moon")
        {
            if(hitt.tag== "rock")
            {
                if (hitt.GetComponent<Renderer>())
                {
                    hitt.GetComponent<Renderer>().enabled = false;
                }
            }
            hitt.tag = "effected";
            if (hitt.GetComponent<Collider>())
            {
                hitt.GetComponent<Collider>().enabled = false;
            }
            // scale to 1/10
            float vr = hitt.transform.localScale.x / 10f;
            // The uniform target comes from the x axis alone: an object scaled (2, 4, 2) ends at
            // 0.2 on every axis.
            iTween.ScaleTo(hitt, iTween.Hash("x", vr, "y", vr, "z", vr, "time", 1.0f, "easetype", iTween.EaseType.linear, "isLocal", true, "oncomplete", "recover", "oncompletetarget", gameObject, "oncompleteparams", hitt));
        }
        else
        {
            // yes moon destroy
            hitt.gameObject.GetComponent<moonS>().this1();
        }
        // Moves the line end from the ray's hit point to the object's pivot.
        PRESENT_TARGET = hitt.transform.position;
        LineRenderer1.SetActive(true);
        positionLR();
    }
    void FireR()
    {
        Fired = false;
        TRAIL.SetActive(false);
        LineRenderer1.SetActive(false);
    }
    void recover(GameObject hitt)
    {
        if (hitt.GetComponent<SphereCollider>())
        {
            Destroy(hitt.GetComponent<SphereCollider>());
        }
        hitt.GetComponent<trigger1>().AddCollider();
    }
}
