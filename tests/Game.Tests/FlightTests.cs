/*
 * Drives the flight pieces frame by frame and checks what they produce. aero_torvono turns a
 * throttle slider into motion, camera settings and engine sound. playerS steers a flyer with the
 * Vertical and Horizontal axes. skyboxBlender and stonesController change the sky, the far clip
 * and the meteors once the flyer is above 1000. gates and moonS set the far clip and open a panel.
 * Each test builds its objects inside Scenes.Build, advances time with Host.Run, and ends by
 * requiring Host.Errors to be empty.
 */
using GameStart;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlightTests
{
    /// <summary>
    /// The kinematic Rigidbody lets trigger contacts with gates and the moon register while playerS
    /// moves the flyer by setting its position.
    /// </summary>
    static GameObject Flyer()
    {
        GameObject flyer = Scenes.Root("Flyer");
        flyer.tag = "Player";
        flyer.AddComponent<BoxCollider>();
        flyer.AddComponent<Rigidbody>().isKinematic = true;
        flyer.AddComponent<playerS>();
        return flyer;
    }

    [Fact]
    public void ThrottleAndAxesFlyTheCraftAndAboveOneThousandTheSkyBlendsAndMeteorsFall()
    {
        Scenes.Start();
        aero_torvono aero = null;
        GameObject flyer = null, stones = null, environment = null;
        Material sky = new Material(Shader.Find("Skybox/Blended"));
        Scenes.Build(() =>
        {
            Scenes.MainCamera();
            GameObject craft = Scenes.Root("Aero");
            craft.AddComponent<AudioSource>();
            aero = craft.AddComponent<aero_torvono>();
            aero.aero_camera = Scenes.Child("AeroCamera", craft).AddComponent<Camera>();
            aero.throttle = Scenes.Child("Throttle", Scenes.Root("Canvas")).AddComponent<Slider>();

            flyer = Flyer();
            var blender = Scenes.Root("Sky").AddComponent<skyboxBlender>();
            blender.SkyBox = sky;
            blender.PLAYER = flyer;
            environment = Scenes.Root("Environment");
            blender.envii = environment;
            stones = Scenes.Child("Stones", blender.gameObject, false);
            blender.STONES = stones;
            var drops = stones.AddComponent<stonesController>();
            drops.metaroid = Host.Prefab("meteor");
            drops.metaroid.tag = "rock";
            drops.player = flyer;
        });
        // _Blend is set to 0.7 after the build, so the later assertion of 0 shows the blender
        // resetting it while the flyer is low.
        sky.SetFloat("_Blend", 0.7f);

        aero.throttle.value = 0.5f;
        Host.Run(1f);
        Assert.InRange(aero.transform.position.z, 5.0f, 5.2f);
        Assert.Equal(72.5f, aero.aero_camera.fieldOfView);
        Assert.Equal(new Vector3(0, -4, 0), aero.aero_camera.transform.localPosition);
        Assert.InRange(aero.aero_camera.transform.localEulerAngles.x, 354.9f, 355.1f);
        Assert.Equal(0.7f, aero.GetComponent<AudioSource>().volume, 4);
        Assert.Equal(1.1f, aero.GetComponent<AudioSource>().pitch, 4);

        // 0.1 forward a step; the axes pitch and turn it their way by 0.001 degrees a step.
        Assert.InRange(flyer.transform.position.z, 4.9f, 5.1f);
        // The flyer's 4.9–5.1 window after one second implies about fifty steps: 50 × 0.1 gives 5
        // units. One second of full Vertical then gives 50 × 0.001, or 0.05 degrees of pitch.
        Host.SetAxis("Vertical", 1);
        Host.Run(1f);
        Assert.InRange(flyer.transform.localEulerAngles.x, 0.04f, 0.06f);
        // Each axis is zeroed before the next, so only one acts per second. The yaw is read
        // through DeltaAngle because localEulerAngles reports -0.05 as about 359.95.
        Host.SetAxis("Vertical", 0);
        Host.SetAxis("Horizontal", -1);
        Host.Run(1f);
        Assert.InRange(Mathf.DeltaAngle(0, flyer.transform.localEulerAngles.y), -0.06f, -0.04f);
        Host.SetAxis("Horizontal", 0);

        Assert.Equal(400f, Camera.main.farClipPlane);
        Assert.Equal(0f, sky.GetFloat("_Blend"));
        Assert.False(stones.activeSelf);
        // Resetting the rotation undoes the earlier pitch and yaw, so forward travel stays level
        // and the height stays 1001 for the meteor check.
        flyer.transform.position = new Vector3(0, 1001, 0);
        flyer.transform.rotation = Quaternion.identity;
        // 0.2 s is about ten steps, or 1 unit of forward travel, which is why the rock's z is
        // allowed 0 to 1.5.
        Host.Run(0.2f);
        Assert.Equal(10000f, Camera.main.farClipPlane);
        Assert.False(environment.activeSelf);
        GameObject[] meteors = GameObject.FindGameObjectsWithTag("rock");
        Assert.Single(meteors);
        Assert.InRange(meteors[0].transform.position.z, 0f, 1.5f);
        Assert.Equal(1001f, meteors[0].transform.position.y, 3);

        Host.Run(5f);
        Assert.InRange(sky.GetFloat("_Blend"), 0.1f, 0.9f);
        Host.Run(15f);
        Assert.Equal(0.998f, sky.GetFloat("_Blend"), 4);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("rock").Length);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void GatesCutOrWidenTheFarClipAndTheMoonWinsOnlyOnceShrunk()
    {
        Scenes.Start();
        playerPrefz.setCurrentLevel(1);
        GamePlayController game = null;
        GameObject flyer = null;
        moonS moon = null;
        Scenes.Build(() =>
        {
            game = SwimTests.GameController();
            Scenes.MainCamera();
            flyer = Flyer();
            GameObject near = Scenes.Root("NearGate");
            near.transform.position = new Vector3(0, 0, 5);
            near.AddComponent<BoxCollider>().isTrigger = true;
            near.AddComponent<gates>();
            GameObject far = Scenes.Root("FarGate");
            far.transform.position = new Vector3(0, 0, 15);
            far.AddComponent<BoxCollider>().isTrigger = true;
            far.AddComponent<gates>().far1 = true;
            GameObject body = Scenes.Root("Moon");
            body.tag = "moon";
            body.transform.position = new Vector3(0, 0, 100);
            body.transform.localScale = Vector3.one * 20;
            body.AddComponent<SphereCollider>();
            moon = body.AddComponent<moonS>();
        });

        // At about 5 units a second the flyer passes the near gate at about 1 s, which sets the
        // clip to 80. It passes the far gate at about 3 s, after which the clip climbs through
        // 100–900 to 940 by 10 s.
        Host.Run(2f);
        Assert.Equal(80f, Camera.main.farClipPlane);
        Host.Run(2f);
        Assert.InRange(Camera.main.farClipPlane, 100f, 900f);
        Host.Run(6f);
        Assert.Equal(940f, Camera.main.farClipPlane, 1);

        flyer.transform.position = moon.transform.position;
        Host.Run(0.5f);
        Assert.False(game.allPanels.transform.GetChild(2).gameObject.activeSelf);
        // The flyer waits at z -100 while this1 shrinks the moon from scale 20 to 0.2 over 10.5 s,
        // so it never touches the moon before then.
        flyer.transform.position = new Vector3(0, 0, -100);
        moon.this1();
        Host.Run(10.5f);
        Assert.Equal(0.2f, moon.transform.localScale.x, 4);
        flyer.transform.position = moon.transform.position;
        Host.Run(0.1f);
        Assert.True(game.allPanels.transform.GetChild(2).gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ANearGatePassedWhileAFarGateWidensKeepsTheFarClipCut()
    {
        Scenes.Start();
        Scenes.Build(() =>
        {
            Scenes.MainCamera();
            Flyer();
            foreach (float z in new[] { 5f, 15f })
            {
                GameObject gate = Scenes.Root("Gate");
                gate.transform.position = new Vector3(0, 0, z);
                gate.AddComponent<BoxCollider>().isTrigger = true;
                // far1 is true for z 5, so here the far gate comes first (about 1 s) and the near
                // gate second (about 3 s). At 6 s the clip must still read 80, so the near gate's
                // cut holds against a widening already under way.
                gate.AddComponent<gates>().far1 = z < 10;
            }
        });

        Host.Run(6f);
        Assert.Equal(80f, Camera.main.farClipPlane);
        Assert.Empty(Host.Errors);
    }
}
