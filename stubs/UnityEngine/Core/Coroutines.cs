// Engine stand-in: coroutines and the yield instructions, resumed by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool finished;
        internal Coroutines.Phase phase;
        internal object waitingOn;
        internal float resumeAt;
        internal int yieldFrame;
        internal Coroutine Parent;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    /// <summary>
    /// Unity's AsyncOperation also has allowSceneActivation, priority and the completed event; this
    /// stub has only isDone and progress.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; internal set; }
        public virtual float progress { get; internal set; }
    }

    internal static class Coroutines
    {
        internal enum Phase { NextFrame, Seconds, EndOfFrame, Async, Child }

        static readonly List<Coroutine> running = new List<Coroutine>();

        internal static void Clear() { running.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = owner };
            owner.coroutines.Add(c);
            running.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(Coroutine c)
        {
            if (c.finished) return;
            c.finished = true;
            running.Remove(c);
            c.owner.coroutines.Remove(c);
            if (c.waitingOn is Coroutine child && child.Parent == c) Stop(child);
        }

        /// <summary>Runs the routine until it yields something to wait for, or ends.</summary>
        static void Advance(Coroutine c)
        {
            while (!c.finished)
            {
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e, c.owner); more = false; }
                if (c.finished) return;
                if (!more) { Finish(c); return; }
                object y = c.routine.Current;
                c.waitingOn = y;
                c.yieldFrame = Time.frameCount;
                switch (y)
                {
                    case WaitForSeconds w: c.phase = Phase.Seconds; c.resumeAt = Time.time + w.seconds; return;
                    case WaitForEndOfFrame _: c.phase = Phase.EndOfFrame; return;
                    case AsyncOperation _: c.phase = Phase.Async; return;
                    case Coroutine other:
                        if (other.finished) continue;
                        c.phase = Phase.Child; return;
                    case IEnumerator nested:
                        Coroutine child = new Coroutine { routine = nested, owner = c.owner, Parent = c };
                        c.owner.coroutines.Add(child);
                        running.Add(child);
                        c.waitingOn = child;
                        c.phase = Phase.Child;
                        Advance(child);
                        return;
                    default: c.phase = Phase.NextFrame; return;
                }
            }
        }

        static void Finish(Coroutine c)
        {
            c.finished = true;
            running.Remove(c);
            c.owner.coroutines.Remove(c);
            foreach (Coroutine waiter in running.Where(r => r.phase == Phase.Child && r.waitingOn == c).ToArray())
                Advance(waiter);
        }

        internal static void Resume(Phase phase)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.finished || c.owner.destroyed) continue;
                bool ready;
                switch (c.phase)
                {
                    case Phase.NextFrame: ready = phase == Phase.NextFrame && Time.frameCount > c.yieldFrame; break;
                    case Phase.Seconds: ready = phase == Phase.NextFrame && Time.frameCount > c.yieldFrame && Time.time >= c.resumeAt; break;
                    case Phase.Async: ready = phase == Phase.NextFrame && Time.frameCount > c.yieldFrame && ((AsyncOperation)c.waitingOn).isDone; break;
                    case Phase.EndOfFrame: ready = phase == Phase.EndOfFrame; break;
                    default: ready = false; break;
                }
                if (ready) Advance(c);
            }
        }

    }
}
