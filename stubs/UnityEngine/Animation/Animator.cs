// Engine stand-in: Animator, a state machine over the states the designer lists, advancing with scaled time.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Plays one state at a time on layer 0, the only layer here. Without a controller's data, the states
    /// and their lengths are what the designer lists in <see cref="states"/>; the first listed state is the
    /// default one, and a state that is not listed lasts 1 s. Play and CrossFade act at once; a cross-fade
    /// lasts its normalized duration times the length of the state it leaves. A trigger plays the state
    /// that names it (a transition from any state); other triggers are recorded only. Time advances with
    /// Time.deltaTime times speed while the Animator is enabled on an active object; each frame, after
    /// Update, the state being played sends the animation events its play has passed to the Animator's object.
    /// </summary>
    public class Animator : Behaviour
    {
        /// <summary>A state of the controller: its name and its length in seconds.</summary>
        [Serializable]
        public class State
        {
            public string name;
            public float length = 1f;
            /// <summary>The trigger that enters this state from any state.</summary>
            public string trigger;
            public List<AnimationEvent> events = new List<AnimationEvent>();
        }

        /// <summary>A state being played: which one, and how long it has played (speed included).</summary>
        sealed class Playing
        {
            public string name;
            public float length;
            public float elapsed;
            public List<AnimationEvent> events;
        }

        /// <summary>The Animators playing a state with animation events, advanced each frame.</summary>
        static readonly List<Animator> withEvents = new List<Animator>();

        public List<State> states = new List<State>();

        [NonSerialized] Playing current, next;
        [NonSerialized] float transitionLength, transitionElapsed;
        [NonSerialized] float lastTime = Time.time;
        [NonSerialized] bool started;
        [NonSerialized] float m_Speed = 1f;
        [NonSerialized] readonly HashSet<string> triggers = new HashSet<string>();

        public float speed
        {
            get { return m_Speed; }
            set { Advance(); m_Speed = value; }
        }

        public void Play(string stateName)
        {
            Advance();
            current = Enter(stateName);
            next = null;
        }

        /// <summary>Hash 0 restarts the current state; the other hashes name no state listed here.</summary>
        public void Play(int stateNameHash)
        {
            Advance();
            if (stateNameHash != 0)
            {
                Debug.LogWarning("Animator.GotoState: State could not be found");
                return;
            }
            if (current != null) current.elapsed = 0f;
            next = null;
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            Advance();
            float seconds = transitionDuration * (current != null ? current.length : 1f);
            if (current == null || seconds <= 0f)
            {
                Play(stateName);
                return;
            }
            next = Enter(stateName);
            transitionLength = seconds;
            transitionElapsed = 0f;
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
            State state = states.Find(s => s.trigger == name);
            if (state != null) Play(state.name);
        }

        /// <summary>Advances the Animators whose state has events still to send (the engine's animation pass).</summary>
        internal static void AdvanceAll()
        {
            foreach (Animator animator in withEvents.ToArray())
            {
                if (!animator.destroyed) animator.Advance();
                Playing state = animator.current;
                if (animator.destroyed || state == null || state.events == null || state.events.TrueForAll(e => e.time < state.elapsed))
                    withEvents.Remove(animator);
            }
        }

        public bool IsInTransition(int layerIndex)
        {
            Advance();
            return next != null;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Advance();
            return Info(current);
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            Advance();
            return Info(next);
        }

        Playing Enter(string stateName)
        {
            State state = states.Find(s => s.name == stateName);
            if (state != null && state.events.Count > 0 && !withEvents.Contains(this)) withEvents.Add(this);
            return new Playing { name = stateName, length = state != null ? state.length : 1f, events = state?.events };
        }

        static AnimatorStateInfo Info(Playing state)
        {
            if (state == null) return new AnimatorStateInfo();
            return new AnimatorStateInfo
            {
                m_Name = state.name,
                m_Length = state.length,
                m_NormalizedTime = state.length > 0f ? state.elapsed / state.length : 1f,
            };
        }

        /// <summary>Brings the states up to the present: the time since the last look, while enabled.</summary>
        void Advance()
        {
            if (!started)
            {
                started = true;
                if (current == null && states.Count > 0) current = Enter(states[0].name);
            }
            float now = Time.time;
            if (now <= lastTime) return;
            float delta = (now - lastTime) * m_Speed;
            lastTime = now;
            if (!isActiveAndEnabled) return;
            if (current != null)
            {
                float before = current.elapsed;
                current.elapsed += delta;
                if (current.events != null)
                    foreach (AnimationEvent e in current.events.Where(e => e.time >= before && e.time < current.elapsed).ToArray())
                        SendMessage(e.functionName);
            }
            if (next == null) return;
            next.elapsed += delta;
            transitionElapsed += delta;
            if (transitionElapsed >= transitionLength)
            {
                current = next;
                next = null;
            }
        }
    }

    /// <summary>A call a clip makes when its play passes the time, in seconds from the clip's start.</summary>
    [Serializable]
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    /// <summary>What the Animator reports about a state of one layer.</summary>
    public struct AnimatorStateInfo
    {
        internal string m_Name;
        internal float m_Length;
        internal float m_NormalizedTime;

        public float length { get { return m_Length; } }

        public float normalizedTime { get { return m_NormalizedTime; } }

        public bool IsName(string name) { return m_Name != null && m_Name == name; }
    }
}
