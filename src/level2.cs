/*
 * Runs a guard's shooting and a gate in one level. Trigger zones call Rout1 or Rout2, which set
 * redZone and swap the guard's map marker image. OpenTheGate rotates the gate and sets OpenGate,
 * and once both flags hold, Update starts shooting. Shooting pauses the guard's movement, plays
 * the shoot animation and fires a bullet at target1 every two seconds. GrabEnd calls the
 * controller's HIDEE, turns on the second camera and the grab object, moves the hero away and
 * calls Win seven seconds later.
 */
using UnityEngine;

public class level2 : MonoBehaviour
{
    /// <summary>
    /// These flags are static, so trigger zones can set them without a reference; Start resets them
    /// to route1 on each scene load.
    /// </summary>
    public static bool route1 = true;
    public static bool route2;
    public bool redZone;
    public bool OpenGate;
    public Sprite img1, img2;
    public GameObject policeMan;
    public Transform target1;
    MapMarker marker;
    Animator anim;
    bool shooting;
    Animator animator;
    hoMove hm;
    public GameObject GateButton;
    bool Shooter_once;
    public GameObject BulletPrefab;
    public Transform BulletSpawnPoint;
    public float speed = 100f;
    public GameObject Gate;
    public float GateAngle;
    public GameObject h_____________________;
    public Transform grabPosition;
    public GameObject heroGrab;
    public GameObject mainHero;
    public GameObject Camera2;
    void Start()
    {
        route1 = true;
        route2 = false;
        GateButton.SetActive(true);
        marker = policeMan.GetComponent<MapMarker>();
        hm = policeMan.GetComponent<hoMove>();
        anim = policeMan.GetComponent<Animator>();
        animator = policeMan.GetComponent<Animator>();
    }
    void ch1()
    {

    }
    void ch2()
    {

    }
    public void Rout1()
    {
        redZone = true;
        marker.changeImage(img2);
    }
    public void Rout2()
    {
        print("turnBlue");
        redZone = false;
        marker.changeImage(img1);
    }
    void Update()
    {
        // Shooter_once limits this to a single start per instance, so later changes to the flags
        // never restart shooting.
        if (!Shooter_once && redZone && OpenGate && !shooting)
        {
            shootF();
            Shooter_once = true;
        }
    }
    void shootF()
    {
        shooting = true;
        shootIk.shooting = true;
        hm.Pause();
        anim.Play("shoot");
        FIRE();
    }
    void unShootF()
    {
        shooting = false;
        shootIk.shooting = false;
        hm.Resume();
        anim.Play("idle");
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "guard")
        {
        }
    }
    void FIRE()
    {
        if (shooting)
        {
            ShootPlayer();
            // Invoking FIRE by name re-runs it every 2 seconds, and the chain ends on the first
            // call that finds shooting false.
            Invoke("FIRE", 2f);
        }
    }
    void ShootPlayer()
    {
        GameObject bullet = Instantiate(BulletPrefab, BulletSpawnPoint.position, BulletSpawnPoint.rotation);
        bullet.transform.LookAt(target1);
        bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * speed;
        Debug.Log("IN SHOOT PALYER");
    }
    public void OpenTheGate()
    {
        OpenGate = true;
        iTween.RotateTo(Gate, iTween.Hash("y", GateAngle, "time", 2.0f, "easetype", iTween.EaseType.linear));
    }
    public void GrabEnd()
    {
        GameObject.Find("GameController").GetComponent<GamePlayController>().HIDEE();
        hm.Pause();
        Camera2.SetActive(true);
        anim.Play("stealth");
        mainHero.transform.position += Vector3.one * 10000;
        heroGrab.SetActive(true);
        Invoke("passL", 7.0f);
    }
    void passL()
    {
        GameObject.Find("GameController").GetComponent<GamePlayController>().Win();
    }
}
