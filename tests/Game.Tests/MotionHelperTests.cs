/*
 * Runs the iTween-driven decoration helpers through the frame loop and checks the paths they
 * trace. Decoration builds each helper on a switched-off GameObject, optionally under a parent,
 * and fills its fields before switching it on, the way a scene loads it. Track steps one frame at
 * a time and records a value after each step, and Crossings counts how often that record passes a
 * level, which shows the motion keeps going rather than stopping after one pass. Each test first
 * waits out any start delay, then checks range, repetition and what stays fixed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J61: the decoration helpers that move their object through iTween, run through the frame loop.</summary>
    public class MotionHelperTests : EngineTest
    {
        /// <summary>A decoration as the scene loads it: its fields are set before it wakes.</summary>
        static T Decoration<T>(Vector3 position, System.Action<T> setUp, Transform parent = null) where T : MonoBehaviour
        {
            GameObject go = new GameObject(typeof(T).Name);
            // The object stays off while the component is added and set up, so the fields are in
            // place before it wakes.
            go.SetActive(false);
            // SetParent with false keeps local values, so the position set next is relative to the
            // parent.
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = position;
            T helper = go.AddComponent<T>();
            setUp(helper);
            go.SetActive(true);
            return helper;
        }

        /// <summary>The value read after each of the frames.</summary>
        static List<float> Track(int frames, System.Func<float> read)
        {
            var values = new List<float>();
            for (int i = 0; i < frames; i++)
            {
                EngineHost.Step();
                values.Add(read());
            }
            return values;
        }

        /// <summary>How many times the values cross the level.</summary>
        static int Crossings(List<float> values, float level)
        {
            int count = 0;
            for (int i = 1; i < values.Count; i++)
                if ((values[i - 1] - level) * (values[i] - level) < 0f) count++;
            return count;
        }

        [Fact]
        public void SelfTranslate_SwingsEvenlyEitherSideOfWhereItStarted()
        {
            // Axis (1, 0) swings x one unit either side of 5, between 4 and 6, and leaves y at 2.
            SelfTranslate swing = Decoration<SelfTranslate>(new Vector3(5, 2, 0), s => { s.axis = new Vector2(1, 0); s.time = 1f; });

            // After 0.1 s it has not moved yet.
            EngineHost.Seconds(0.1f);
            Assert.Equal(new Vector3(5, 2, 0), swing.transform.position);
            List<float> x = Track(180, () => swing.transform.position.x);
            Assert.InRange(x.Max(), 5.99f, 6.0001f);
            Assert.InRange(x.Min(), 3.9999f, 4.01f);
            // At least four passes through 5 show it keeps swinging.
            Assert.True(Crossings(x, 5f) >= 4, "keeps swinging");
            Assert.Equal(2f, swing.transform.position.y);
        }

        [Fact]
        public void SelfTranslateRandom_SwingsItsLocalPositionByTheOffsetItDrew()
        {
            Transform parent = new GameObject("Island").transform;
            parent.position = new Vector3(100, 0, 0);
            // Equal minimum and maximum fix each random draw: offset 2, duration 1 s, start delay
            // 0.5 s.
            SelfTranslateRandom drift = Decoration<SelfTranslateRandom>(Vector3.zero, s =>
            {
                s.local = true;
                // With xAxis false the swing runs on y.
                s.xAxis = false;
                s.minOffset = s.maxOffset = 2f;
                s.minDuration = s.maxduration = 1f;
                s.minStartDelay = s.maxStartDelay = 0.5f;
            }, parent);

            // At 0.4 s the 0.5 s delay has not passed.
            EngineHost.Seconds(0.4f);
            Assert.Equal(Vector3.zero, drift.transform.localPosition);
            List<float> y = Track(180, () => drift.transform.localPosition.y);
            Assert.InRange(y.Max(), 1.99f, 2.0001f);
            Assert.InRange(y.Min(), -2.0001f, -1.99f);
            Assert.True(Crossings(y, 0f) >= 4, "keeps swinging");
            // World x stays at the parent's 100, so the swing moved only the local y.
            Assert.Equal(100f, drift.transform.position.x);
        }

        [Fact]
        public void SelfShake_ShakesWithinItsAmountAfterItsDelayAndTurnsOnceAskedTo()
        {
            SelfShake shake = Decoration<SelfShake>(new Vector3(0, 5, 0), s =>
            {
                // x may move up to 1 and y up to 0.5; z has no amount and stays 0.
                s.shakeAmount = new Vector3(1, 0.5f, 0);
                s.minShakeStartRandomTime = s.maxShakeStartRandomTime = 0.5f;
                s.rotateAxes = new Vector3(0, 0, 90);
            });

            // At 0.4 s the 0.5 s start delay still holds it in place.
            EngineHost.Seconds(0.4f);
            Assert.Equal(new Vector3(0, 5, 0), shake.transform.position);
            var offsets = new List<Vector3>();
            for (int i = 0; i < 90; i++)
            {
                EngineHost.Step();
                offsets.Add(shake.transform.position - new Vector3(0, 5, 0));
            }
            Assert.All(offsets, o => Assert.True(Mathf.Abs(o.x) <= 1f && Mathf.Abs(o.y) <= 0.5f && o.z == 0f, o.ToString()));
            Assert.True(offsets.Max(o => Mathf.Abs(o.x)) > 0.5f, "it shakes");
            // Shaking alone leaves the rotation untouched until StartRotating is sent.
            Assert.Equal(Quaternion.identity, shake.transform.rotation);

            shake.SendMessage("StartRotating");
            EngineHost.Seconds(1f);
            // One second after StartRotating it has turned 90 degrees about z, checked to one
            // decimal place.
            Assert.Equal(90f, shake.transform.eulerAngles.z, 1);
        }

        [Fact]
        public void SelfRotateTween_TurnsByItsAmountAndBack()
        {
            SelfRotateTween rock = Decoration<SelfRotateTween>(Vector3.zero, s =>
            {
                s.rotateAmount = new Vector3(0, 0, 30);
                s.rotateDuration = 1f;
            });

            // DeltaAngle maps eulerAngles, which run 0 to 360, into -180 to 180, so a slight dip
            // below 0 reads as a small negative rather than near 360.
            List<float> angle = Track(150, () => Mathf.DeltaAngle(0f, rock.transform.eulerAngles.z));
            Assert.InRange(angle.Max(), 29.8f, 30.01f);
            Assert.InRange(angle.Min(), -0.01f, 0.2f);
            // It rocks between 0 and 30 and passes 15 at least four times.
            Assert.True(Crossings(angle, 15f) >= 4, "keeps rocking");
        }
    }
}
