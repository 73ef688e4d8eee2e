// Engine stand-in: UnityEvent, a list of listeners called in the order they were added.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        /// <summary>The listeners added from code; the engine neither saves nor copies them.</summary>
        [NonSerialized] internal List<Delegate> listeners = new List<Delegate>();

        internal List<Delegate> Listeners { get { return listeners ?? (listeners = new List<Delegate>()); } }

        public void RemoveAllListeners() { Listeners.Clear(); }

        /// <summary>Calls each listener of the moment; one added or removed during the call takes effect next time.</summary>
        internal Delegate[] Snapshot() { return Listeners.ToArray(); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Listeners.Add(call); }

        public void RemoveListener(UnityAction call) { Listeners.Remove(call); }

        public void Invoke()
        {
            foreach (Delegate d in Snapshot()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Listeners.Add(call); }

        public void RemoveListener(UnityAction<T0> call) { Listeners.Remove(call); }

        public void Invoke(T0 arg0)
        {
            foreach (Delegate d in Snapshot()) ((UnityAction<T0>)d)(arg0);
        }
    }
}
