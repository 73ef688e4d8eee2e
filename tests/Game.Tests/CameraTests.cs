/*
 * Builds a main camera tagged MainCamera with a CameraBehaviour, then adds targets, positioners
 * and shakers to that same object as extra components. They are wired through public fields or by
 * name through Serialized.Set. The tests then step engine time and check the camera's position,
 * facing and field of view. The camera object is created on first use and cleared in the
 * constructor, so parts added before Rig is called land on the camera that Rig later configures.
 * Near compares vectors by distance within a tolerance.
 */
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
            // Reuses the object that parts were already added to, so the rig and its parts share
            // one GameObject.
            CameraBehaviour rig = RigObject().GetComponent<CameraBehaviour>();
            Serialized.Set(rig, "target", target);
            Serialized.Set(rig, "lookAt", lookAt);
            // Null arguments become empty lists, so the rig is always given lists.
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

        /// <summary>
        /// Parts go onto the camera object unless another object is passed in.
        /// </summary>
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
            // Checks the length of the difference vector, not each component, and reports both
            // vectors on failure.
            Assert.True((expected - actual).magnitude <= tolerance, "expected " + expected + ", got " + actual);
        }

        public CameraTests() { cameraObject = null; }

        [Fact]
        public void TransitionAction_MovesTheMainCameraToTheNewTargetOverItsTime()
        {
            CameraValueTarget home = Value(new Vector3(0, 0, -10));
            CameraBehaviour rig = Rig(home);
            // A single step is enough to place the camera on its target.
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
            // Halfway through the 1 s transition, x is about 5, and the field of view is halfway
            // from the starting 60 to 40.
            Near(new Vector3(5, 0, -10), rig.transform.position, 0.1f);
            Assert.Equal(50f, rig.GetComponent<Camera>().fieldOfView, 0);

            EngineHost.Seconds(0.5f);
            Near(new Vector3(10, 0, -10), rig.transform.position);
            Assert.True(rig.transform.rotation == away.GetOrientation());
            Assert.Equal(40f, rig.GetComponent<Camera>().fieldOfView);

            // The old target no longer drives the camera; the new one does.
            home.value = new Vector3(0, 0, -30);
            away.value = new Vector3(20, 0, -10);
            // After the transition, one step makes the camera follow only the new target.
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

            // The orbit starts at 90° and turns 90° per second. After 1 s it is at 180°, which
            // rotates the offset (0,0,-10) to (0,0,10), and the camera looks back at the centre.
            // At 270° the offset becomes (10,0,0).
            EngineHost.Seconds(1f);
            Near(new Vector3(0, 0, 10), rig.transform.position);
            Near(Vector3.back, rig.transform.forward);

            EngineHost.Seconds(1f);
            Near(new Vector3(10, 0, 0), rig.transform.position);
            Near(Vector3.left, rig.transform.forward);
            // No transition has run, so the field of view stays at its starting 60.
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
            // The reference positioner places the camera, and the recoil shaker is applied on top
            // of that pose.
            CameraBehaviour rig = Rig(Value(Vector3.zero), null, new CameraPositioner[] { place }, new CameraShaker[] { recoil });

            EngineHost.Step();
            Near(new Vector3(0, 0, -10), rig.transform.position);

            recoil.Push();
            EngineHost.Seconds(0.3f);
            // At 0.3 s the push has moved the camera more than 0.9 units back and pitched it more
            // than 9°.
            Assert.True(rig.transform.position.z < -10.9f, "pushed back: " + rig.transform.position);
            Assert.True(Vector3.Angle(Vector3.forward, rig.transform.forward) > 9f, "pitched: " + rig.transform.forward);

            EngineHost.Seconds(0.8f);
            // At 1.1 s the 1 s recoil is over and the pose is back where the positioner put it.
            Near(new Vector3(0, 0, -10), rig.transform.position);
            Near(Vector3.forward, rig.transform.forward);
        }

        [Fact]
        public void RotationPositioner_WithoutATargetOrbitsThePoseItIsGiven()
        {
            CameraRotationPositioner orbit = Part<CameraRotationPositioner>();
            orbit.offset = new Vector3(0, 0, -10);
            orbit.axis = Vector3.up;
            orbit.startAngle = 90f;
            CameraBehaviour rig = Rig(Value(new Vector3(5, 0, 0)), null, new CameraPositioner[] { orbit });
            EngineHost.Step();
            // Without a target, the orbit turns around the rig's pose (5,0,0). The offset
            // (0,0,-10) rotated 90° about up is (-10,0,0), so the camera ends at (-5,0,0).
            Near(new Vector3(-5, 0, 0), rig.transform.position);
        }

        [Fact]
        public void FramePositioner_BacksOffUntilTheTargetsFitTheFieldOfView()
        {
            CameraFramePositioner frame = Part<CameraFramePositioner>();
            frame.frameTargets = new CameraTarget[] { Value(new Vector3(-5, 0, 10)), Value(new Vector3(5, 0, 10)) };
            frame.direction = Value(Vector3.zero);
            CameraBehaviour rig = Rig(Value(Vector3.zero), null, new CameraPositioner[] { frame });
            // The targets are 10 wide, so the half-width is 5. 5/tan 30° is about 8.66, plus 5
            // gives 13.66, which puts the camera at z ≈ -3.66.
            EngineHost.Step();
            // Half the width over tan(30°), plus the offset of 5, in front of the targets' depth.
            Near(new Vector3(0, 0, 10 - (5f / Mathf.Tan(30f * Mathf.Deg2Rad) + 5f)), rig.transform.position);
        }

        [Fact]
        public void InputPositioner_PitchStopsAtItsAngleLimit()
        {
            CameraInputPositioner input = Part<CameraInputPositioner>();
            input.target = Value(Vector3.zero);
            CameraBehaviour rig = Rig(null, null, new CameraPositioner[] { input });
            EngineHost.Step();
            for (int frame = 1; frame <= 12; frame++)
            {
                // 20 pixels a frame pitch the camera 10 degrees.
                EngineHost.MovePointer(500, 500 + 20 * frame);
                EngineHost.Step();
            }
            // Twelve frames ask for 120° of pitch. The expected height, 4·sin 75° ≈ 3.86, shows
            // the pitch held at 75° at distance 4. Abs ignores which way the pitch goes.
            Assert.Equal(4f * Mathf.Sin(75f * Mathf.Deg2Rad), Mathf.Abs(rig.transform.position.y), 2);
        }

        [Fact]
        public void Targets_PlanarOffsetOnceClampedTiltKeepsItsSignEmptyMultiIsTheOrigin()
        {
            CameraPlanarTarget planar = Part<CameraPlanarTarget>();
            planar.target = Value(new Vector3(1, 2, 5));
            planar.planeReference = Value(Vector3.zero);
            planar.space = Space.World;
            planar.offset = new Vector3(0, 1, 0);
            // The point (1,2,5) has its z brought to the reference's 0, and the offset adds 1 to
            // y, giving (1,3,0).
            Near(new Vector3(1, 3, 0), planar.GetPosition());

            CameraClampTarget clamp = Part<CameraClampTarget>();
            clamp.target = Value(new Vector3(-10, 0, 0));
            clamp.axis = Axis.X;
            clamp.minX = -30f;
            clamp.maxX = 30f;
            // The tilt of -10° lies inside ±30°, so it comes back unchanged as a negative angle
            // about X.
            Assert.True(Quaternion.Angle(Quaternion.Euler(-10, 0, 0), clamp.GetOrientation()) < 0.01f, "clamped to " + clamp.GetOrientation().eulerAngles);

            // A multi target with no targets gives the origin.
            Near(Vector3.zero, Part<CameraMultiTarget>().GetPosition());
        }

        [Fact]
        public void SplineProjectionTarget_KeepsTheCameraOnTheSplineNearestItsSubject()
        {
            Spline spline = new GameObject("Rail").AddComponent<Spline>();
            foreach (float x in new[] { 0f, 4f, 20f })
                spline.nodes.Add(new Spline.Node { position = new Vector3(x, 0, 0) });
            // Moving the transform shifts the nodes to z = -10.
            spline.transform.position = new Vector3(0, 0, -10);

            CameraValueTarget subject = Value(new Vector3(5, 3, 0));
            CameraSplineProjectionTarget follow = Part<CameraSplineProjectionTarget>();
            Serialized.Set(follow, "spline", spline);
            Serialized.Set(follow, "projectionTarget", subject);
            Serialized.Set(follow, "pathOffset", 2f);
            CameraBehaviour rig = Rig(follow);

            EngineHost.Step();
            // The nearest spline point to the subject (5,3,0) is x = 5. The path offset of 2 moves
            // that to x = 7, and the camera faces along the rail.
            Near(new Vector3(7, 0, -10), rig.transform.position);
            Near(Vector3.right, rig.transform.forward);

            subject.value = new Vector3(40, 0, 0);
            EngineHost.Step();
            // A subject past the rail's end leaves the camera at the last node, x = 20, even with
            // the offset added.
            Near(new Vector3(20, 0, -10), rig.transform.position);
        }
    }
}
