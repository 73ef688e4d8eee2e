// Engine stand-in: Component, Behaviour and MonoBehaviour, with coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;
        /// <summary>Awake has run (or, for engine components, the component is live).</summary>
        [NonSerialized] internal bool awoken;

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner.transform; } }

        internal override string GetName() { return owner != null ? owner.name : base.GetName(); }
        internal override void SetName(string value) { if (owner != null) owner.name = value; else base.SetName(value); }

        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public bool CompareTag(string tag) { return owner.CompareTag(tag); }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return owner.GetComponents(type); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public T[] GetComponentsInParent<T>() { return owner.GetComponentsInParent<T>(); }

        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (awoken && owner != null && owner.activeInHierarchy)
                    Messages.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && owner != null && owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;
        [NonSerialized] internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Runs the routine at once up to its first yield, then each frame as the engine does.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner == null || !owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) Coroutines.Stop(routine); }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.routine == routine) Coroutines.Stop(c);
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray()) Coroutines.Stop(c);
        }
    }
}
