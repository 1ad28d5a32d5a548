/*
 * Once PLAYER rises above y 1000, starts a one-time skybox blend and hides envii; above that
 * height the camera far plane is 10000, and below it is 400.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class skyboxBlender : MonoBehaviour
{
    public float blendValue;
    public Material SkyBox;
    public float time = 10;
    public GameObject STONES;
    public GameObject PLAYER;
    bool once;
    public GameObject envii;
    bool mod1;

    void Awake()
    {
        // The blend is reset here and again in Start, so it begins at zero.
        SkyBox.SetFloat("_Blend", 0);
    }

    void Start()
    {
        SkyBox.SetFloat("_Blend", 0);
    }
    IEnumerator Start1()
    {
        STONES.SetActive(true);
        SkyBox.SetFloat("_Blend", 0);
        yield return new WaitForSeconds(2.5f);
        // After 2.5 s, steps _Blend from 0 to 499/500 over about time seconds, so it stops just
        // short of 1.
        for (int i = 0; i < 500; i++)
        {
            yield return new WaitForSeconds(time / 500);
            blendValue = i / 500f;
            SkyBox.SetFloat("_Blend", i / 500f);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (PLAYER.transform.position.y > 1000)
        {
            if (!once)
            {
                once = true;
                StartCoroutine(Start1());
                module1();
            }
            Camera.main.farClipPlane = 10000;

        }
        else
        {
            Camera.main.farClipPlane = 400;
        }
    }
    void module1()
    {
        envii.SetActive(false);
    }
    void module2()
    {
        envii.SetActive(true);
    }

}
