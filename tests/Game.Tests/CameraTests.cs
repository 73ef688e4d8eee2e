using System.Collections.Generic;
using Cameraman;
using Logic;
using Pathing;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J54: the camera rig on the main camera, its targets, positioners and shakers, and the transition action.</summary>
    public class CameraTests : EngineTest
    {
        /// <summary>A main camera with its rig, as the camera prefab holds them; the rig's parts are sub-components on the same object.</summary>
        static CameraBehaviour Rig(CameraTarget target = null, CameraTarget lookAt = null, CameraPositioner[] positioners = null, CameraShaker[] shakers = null)
        {
            CameraBehaviour rig = RigObject().GetComponent<CameraBehaviour>();
            Serialized.Set(rig, "target", target);
            Serialized.Set(rig, "lookAt", lookAt);
            Serialized.Set(rig, "positioners", new List<CameraPositioner>(positioners ?? new CameraPositioner[0]));
            Serialized.Set(rig, "shakers", new List<CameraShaker>(shakers ?? new CameraShaker[0]));
            return rig;
        }

        static GameObject cameraObject;

        static GameObject RigObject()
        {
            if (cameraObject == null)
            {
                cameraObject = new GameObject("Main Camera");
                cameraObject.tag = "MainCamera";
                cameraObject.AddComponent<CameraBehaviour>();
            }
            return cameraObject;
        }

        static T Part<T>(GameObject on = null) where T : ComponentMonoBehaviour
        {
            return (on ?? RigObject()).AddComponent<T>();
        }

        static CameraValueTarget Value(Vector3 value, GameObject on = null)
        {
            CameraValueTarget target = Part<CameraValueTarget>(on);
            target.value = value;
            return target;
        }

        static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
        {
            Assert.True((expected - actual).magnitude <= tolerance, "expected " + expected + ", got " + actual);
        }

        public CameraTests() { cameraObject = null; }

        [Fact]
        public void TransitionAction_MovesTheMainCameraToTheNewTargetOverItsTime()
        {
            CameraValueTarget home = Value(new Vector3(0, 0, -10));
            CameraBehaviour rig = Rig(home);
            EngineHost.Step();
            Near(new Vector3(0, 0, -10), rig.transform.position);

            GameObject stage = new GameObject("Stage");
            CameraValueTarget away = Value(new Vector3(10, 0, -10), stage);
            CameraTransitionContext context = new CameraTransitionContext();
            Serialized.Set(context, "target", away);
            Serialized.Set(context, "fieldOfView", 40f);
            Serialized.Set(context, "time", 1f);
            CameraTransitionAction action = stage.AddComponent<CameraTransitionAction>();
            Serialized.Set(action, "context", context);

            Assert.True(action.Play());
            EngineHost.Seconds(0.5f);
            Near(new Vector3(5, 0, -10), rig.transform.position, 0.1f);
            Assert.Equal(50f, rig.GetComponent<Camera>().fieldOfView, 0);

            EngineHost.Seconds(0.5f);
            Near(new Vector3(10, 0, -10), rig.transform.position);
            Assert.True(rig.transform.rotation == away.GetOrientation());
            Assert.Equal(40f, rig.GetComponent<Camera>().fieldOfView);

            // The old target no longer drives the camera; the new one does.
            home.value = new Vector3(0, 0, -30);
            away.value = new Vector3(20, 0, -10);
            EngineHost.Step();
            Near(new Vector3(20, 0, -10), rig.transform.position);
        }

        [Fact]
        public void Rig_OrbitsFromItsStartAngleAndLooksAtItsTarget()
        {
            CameraValueTarget centre = Value(Vector3.zero);
            CameraRotationPositioner orbit = Part<CameraRotationPositioner>();
            orbit.target = centre;
            orbit.offset = new Vector3(0, 0, -10);
            orbit.axis = Vector3.up;
            orbit.speed = 90f;
            orbit.startAngle = 90f;
            CameraBehaviour rig = Rig(null, centre, new CameraPositioner[] { orbit });

            EngineHost.Seconds(1f);
            Near(new Vector3(0, 0, 10), rig.transform.position);
            Near(Vector3.back, rig.transform.forward);

            EngineHost.Seconds(1f);
            Near(new Vector3(10, 0, 0), rig.transform.position);
            Near(Vector3.left, rig.transform.forward);
            Assert.Equal(60f, rig.GetComponent<Camera>().fieldOfView);
        }

        [Fact]
        public void Rig_ShakesThePoseAfterItsPositionersHavePlacedIt()
        {
            CameraReferencePositioner place = Part<CameraReferencePositioner>();
            place.target = Value(new Vector3(0, 0, -10));
            CameraRecoilShaker recoil = Part<CameraRecoilShaker>();
            recoil.positionStrength = 30f;
            recoil.rotationStrength = 300f;
            recoil.time = 1f;
            CameraBehaviour rig = Rig(Value(Vector3.zero), null, new CameraPositioner[] { place }, new CameraShaker[] { recoil });

            EngineHost.Step();
            Near(new Vector3(0, 0, -10), rig.transform.position);

            recoil.Push();
            EngineHost.Seconds(0.3f);
            Assert.True(rig.transform.position.z < -10.9f, "pushed back: " + rig.transform.position);
            Assert.True(Vector3.Angle(Vector3.forward, rig.transform.forward) > 9f, "pitched: " + rig.transform.forward);

            EngineHost.Seconds(0.8f);
            Near(new Vector3(0, 0, -10), rig.transform.position);
            Near(Vector3.forward, rig.transform.forward);
        }

        [Fact]
        public void SplineProjectionTarget_KeepsTheCameraOnTheSplineNearestItsSubject()
        {
            Spline spline = new GameObject("Rail").AddComponent<Spline>();
            foreach (float x in new[] { 0f, 4f, 20f })
                spline.nodes.Add(new Spline.Node { position = new Vector3(x, 0, 0) });
            spline.transform.position = new Vector3(0, 0, -10);

            CameraValueTarget subject = Value(new Vector3(5, 3, 0));
            CameraSplineProjectionTarget follow = Part<CameraSplineProjectionTarget>();
            Serialized.Set(follow, "spline", spline);
            Serialized.Set(follow, "projectionTarget", subject);
            Serialized.Set(follow, "pathOffset", 2f);
            CameraBehaviour rig = Rig(follow);

            EngineHost.Step();
            Near(new Vector3(7, 0, -10), rig.transform.position);
            Near(Vector3.right, rig.transform.forward);

            subject.value = new Vector3(40, 0, 0);
            EngineHost.Step();
            Near(new Vector3(20, 0, -10), rig.transform.position);
        }
    }
}
