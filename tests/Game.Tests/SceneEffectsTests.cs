/*
 * Builds small scenes by hand with Scenes.Build and runs them through Host to check standalone
 * scene behaviours: camera follow and rotators; tweened pulse, bob, recoil and shake effects;
 * debris, joint setup, a position follower and a horizontal pivot; and the GameObject helpers from
 * DalraRo.Extensions. Each test reads transforms after a set run time and ends by checking that
 * nothing was logged to Host.Errors.
 */
using System.Linq;
using DalraRo.Extensions;
using GameStart;
using UnityEngine;
using Xunit;

public class SceneEffectsTests
{
    static void Near(float expected, float actual, float within = 0.01f) { Assert.InRange(actual, expected - within, expected + within); }

    [Fact]
    public void CameraFollowsAndRotatorsTurnByTheirOwnSettings()
    {
        Scenes.Start();
        // freeMode is static and the level-selection test leaves it true, so it is reset before
        // building.
        LevelSelection.freeMode = false;
        GameObject car = null, cam = null, wheel = null, tyre = null, dish = null, needle = null;
        Scenes.Build(() =>
        {
            car = Scenes.Root("Car");
            car.transform.position = new Vector3(5, 1, 5);
            car.transform.eulerAngles = new Vector3(0, 90, 0);
            cam = Scenes.Root("Camera");
            var follow = cam.AddComponent<SmoothFollow>();
            follow.target = car.transform;
            follow.distance = 8;
            follow.height = 3;
            wheel = Scenes.Root("Wheel");
            var loop = wheel.AddComponent<loopRotate>();
            loop.zRotation = 3;
            tyre = Scenes.Root("Tyre");
            tyre.AddComponent<tyrerotate>().xRotation = 0;
            dish = Scenes.Root("Dish");
            dish.AddComponent<GRCamRotate>();
            Scenes.Root("CylinderMap").transform.position = new Vector3(10, 0, 0);
            needle = Scenes.Root("Needle");
            needle.AddComponent<lookAtS>();
        });
        Host.Run(10 / 60f);
        // zRotation 3 gives 30° over 10/60 s, 3° for each sixtieth of a second, and turns the
        // wheel on z alone.
        Near(30, wheel.transform.localEulerAngles.z);
        Near(0, wheel.transform.localEulerAngles.x);
        // Even with xRotation at 0 the tyre turns on y, reaching 120° in the same time.
        Near(120, tyre.transform.localEulerAngles.y);
        Near(3, dish.transform.eulerAngles.y);
        // The needle at the origin faces the CylinderMap at (10, 0, 0), so its forward is +x.
        Assert.True(Vector3.Distance(Vector3.right, needle.transform.forward) < 0.01f);

        // Held long enough, the camera sits distance behind the car along its heading, height above it.
        Host.Run(5f);
        // The car at (5, 1, 5) with 90° yaw faces +x, so 8 behind gives x = −3, 3 up gives y = 4,
        // and z stays 5.
        Assert.True(Vector3.Distance(new Vector3(-3, 4, 5), cam.transform.position) < 0.05f);
        Assert.True(Vector3.Distance(Vector3.right, new Vector3(cam.transform.forward.x, 0, cam.transform.forward.z).normalized) < 0.01f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TweenedEffectsPulseBobRecoilAndShakeInPlace()
    {
        Scenes.Start();
        GameObject badge = null, arrow = null, gun = null, shaker = null;
        Scenes.Build(() =>
        {
            badge = Scenes.Root("Badge");
            var pulse = badge.AddComponent<effectScale>();
            pulse.offsetX = pulse.offsetY = 0.2f;
            GameObject panel = Scenes.Root("Panel");
            panel.transform.position = new Vector3(5, 5, 0);
            arrow = Scenes.Child("Arrow", panel);
            arrow.transform.localPosition = new Vector3(1, 0, 0);
            var bob = arrow.AddComponent<effectScale>();
            bob.type = effectScale.effects.arrowEffect;
            bob.offsetY = 0.5f;
            GameObject hand = Scenes.Root("Hand");
            hand.transform.position = new Vector3(0, 0, 10);
            gun = Scenes.Child("Gun", hand);
            gun.transform.localPosition = new Vector3(0.1f, 0, 0.5f);
            gun.AddComponent<gunAnim>();
            shaker = Scenes.Root("Shaker");
            shaker.AddComponent<shake>();
        });
        Host.Step();
        Host.Run(0.15f);
        // The gun recoils about 0.022 back along z by 0.15 s, is home at 0.5 by 0.3 s, and stays
        // at x 0.1 throughout.
        Near(0.522f, gun.transform.localPosition.z);
        Near(0.1f, gun.transform.localPosition.x);
        Host.Run(0.15f);
        Near(0.5f, gun.transform.localPosition.z);
        Host.Run(0.7f);
        // At about 1 s the pulse peaks at 1 + 0.2 and the arrow has bobbed up 0.5 in local space,
        // keeping local x 1 though its panel sits at (5, 5, 0).
        Near(1.2f, badge.transform.localScale.x);
        Near(1, arrow.transform.localPosition.x);
        Near(0.5f, arrow.transform.localPosition.y, 0.02f);
        Assert.NotEqual(Quaternion.identity, shaker.transform.rotation);
        Host.Run(1f);
        // One second later both are back where they began, so each effect goes out and back over
        // about 2 s.
        Near(1f, badge.transform.localScale.y);
        Near(1, arrow.transform.localPosition.x);
        Near(0, arrow.transform.localPosition.y, 0.02f);

        Host.Run(3.1f);
        // By about 5 s the shake has ended and both the shake and the iTween component are gone
        // from the object.
        Assert.Null(shaker.GetComponent<shake>());
        Assert.Null(shaker.GetComponent<iTween>());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void DebrisJointsFollowerPivotAndComponentHelpers()
    {
        Scenes.Start();
        GameObject debris = null, rig = null, follower = null, target = null, pivot = null;
        Scenes.Build(() =>
        {
            debris = Scenes.Root("Debris");
            for (int i = 0; i < 3; i++) Scenes.Child("Piece" + i, debris).AddComponent<Rigidbody>();
            debris.AddComponent<brokeForce>();
            rig = Scenes.Root("Rig");
            rig.AddComponent<CharacterJoint>();
            Scenes.Child("Leg", Scenes.Child("Hip", rig)).AddComponent<CharacterJoint>();
            rig.transform.GetChild(0).gameObject.AddComponent<CharacterJoint>();
            var projection = rig.AddComponent<enableProjection>();
            projection.setProjection = true;
            projection.setCollision = true;
            target = Scenes.Root("Target");
            follower = Scenes.Root("Follower");
            follower.AddComponent<scriptTransformToPosition>().target = target.transform;
            pivot = Scenes.Root("Pivot");
            pivot.AddComponent<pivot_camera_z>().horizontalAimingSpeed = 100;
        });
        var joints = rig.GetComponent<enableProjection>().joints;
        // enableProjection collects just the Hip and Leg joints below the rig, turning projection
        // and collision on and preprocessing off, and leaves the rig's own joint as it was.
        Assert.Equal(2, joints.Count);
        Assert.All(joints, j => Assert.True(j.enableProjection && j.enableCollision && !j.enablePreprocessing));
        Assert.False(rig.GetComponent<CharacterJoint>().enableProjection);

        target.transform.position = new Vector3(3, 2, 1);
        Host.SetAxis("Horizontal", 1);
        Host.Run(1f);
        Assert.Equal(target.transform.position, follower.transform.position);
        // Axis 1 held for 1 s at speed 100 brings angleH to 10, while the transform's yaw trails
        // it somewhere between 5 and 10.
        Near(10, pivot.GetComponent<pivot_camera_z>().angleH);
        Assert.InRange(pivot.transform.localEulerAngles.y, 5f, 10f);
        var pieces = debris.GetComponentsInChildren<Rigidbody>();
        // brokeForce moves every piece off the origin into non-negative coordinates, each to a
        // different spot.
        Assert.All(pieces, p => Assert.True(p.transform.localPosition.x >= 0 && p.transform.localPosition.y >= 0 && p.transform.localPosition.z >= 0 && p.transform.localPosition != Vector3.zero));
        Assert.Equal(3, pieces.Select(p => p.transform.localPosition).Distinct().Count());

        // Joints below the rig, not counting its own: 2.
        Assert.Equal(2, rig.GetComponent<CharacterJoint>().GetComponentsOnlyInChildren<CharacterJoint>().Count());
        // The existing component is returned rather than a second one added.
        Assert.Same(rig.GetComponent<enableProjection>(), rig.GetOrAddComponent<enableProjection>());
        Assert.NotNull(rig.GetOrAddComponent<Rigidbody>());
        // The count includes the rig's own joint, 3 in all, and the joints are gone only once the
        // next step has run.
        Assert.Equal(3, rig.RemoveComponentsInChildren<CharacterJoint>());
        Host.Step();
        Assert.Empty(rig.GetComponentsInChildren<CharacterJoint>());
        Assert.Empty(Host.Errors);
    }
}
