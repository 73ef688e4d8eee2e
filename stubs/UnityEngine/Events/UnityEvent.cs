// Engine stand-in: UnityEvent, the calls saved with it (the data's) and then the listeners added from code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A call saved with the event: a method of a target object, taking no argument or the event's.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object m_Target;
        public string m_MethodName;

        internal void Invoke(object[] args)
        {
            if (m_Target == null) return;
            MethodInfo method = m_Target.GetType().GetMethod(m_MethodName, BindingFlags.Instance | BindingFlags.Public, null, Array.ConvertAll(args, a => a == null ? typeof(object) : a.GetType()), null)
                ?? m_Target.GetType().GetMethod(m_MethodName, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
            if (method == null) throw new MissingMethodException(m_Target.GetType().Name, m_MethodName);
            method.Invoke(m_Target, method.GetParameters().Length == 0 ? null : args);
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        /// <summary>The calls saved with the event, copied with it, called before the listeners.</summary>
        public List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        /// <summary>The listeners added from code; the engine neither saves nor copies them.</summary>
        [NonSerialized] internal List<Delegate> listeners = new List<Delegate>();

        internal List<Delegate> Listeners { get { return listeners ?? (listeners = new List<Delegate>()); } }

        public void RemoveAllListeners() { Listeners.Clear(); }

        /// <summary>Calls the saved calls, then gives the listeners of the moment: one added or removed during the call takes effect next time.</summary>
        internal Delegate[] Snapshot(params object[] args)
        {
            foreach (PersistentCall call in m_PersistentCalls ?? new List<PersistentCall>()) call.Invoke(args);
            return Listeners.ToArray();
        }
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
            foreach (Delegate d in Snapshot(arg0)) ((UnityAction<T0>)d)(arg0);
        }
    }
}
