// Engine stand-in: GameObject, holding its components and its place in the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfState = true;
        /// <summary>A prefab or other asset template: not in the scene and never sent messages.</summary>
        [NonSerialized] internal bool isAsset;
        [NonSerialized] internal bool dontDestroyOnLoad;
        [NonSerialized] internal string sceneName;
        [NonSerialized] string tagName = "Untagged";
        [NonSerialized] int layerIndex;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            AttachNew(typeof(Transform));
            if (!isAsset) Engine.Register(this);
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return (Transform)components[0]; } }

        /// <summary>
        /// Any string is stored as the tag in this stub, while Unity throws when the tag is not one
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get { return tagName; } set { tagName = value; } }

        /// <summary>
        /// Any int is stored as the layer in this stub, while Unity accepts only layers 0 to 31 and
        /// logs an error for other values.
        /// </summary>
        public int layer { get { return layerIndex; } set { layerIndex = value; } }

        public bool activeSelf { get { return activeSelfState; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset) return false;
                for (Transform t = transform; t != null; t = t.parentTransform)
                    if (!t.gameObject.activeSelfState) return false;
                return true;
            }
        }

        public bool CompareTag(string tag) { return tagName == tag; }

        public void SetActive(bool value)
        {
            if (activeSelfState == value) return;
            bool wasActive = activeInHierarchy;
            activeSelfState = value;
            Engine.HierarchyActivationChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return transform;
            if (componentType == typeof(RectTransform) && !(transform is RectTransform))
            {
                ReplaceTransform(new RectTransform());
                return transform;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (needed != null && GetComponent(needed) == null) AddComponent(needed);
            Component c = AttachNew(componentType);
            Engine.ComponentAdded(c);
            return c;
        }

        internal Component AttachNew(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            SerializedData.FillEmptyFields(c);
            c.owner = this;
            components.Add(c);
            return c;
        }

        internal void ReplaceTransform(Transform replacement)
        {
            Transform old = transform;
            replacement.owner = this;
            replacement.TakeOver(old);
            components[0] = replacement;
            old.destroyed = true;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }

        public Component[] GetComponents(Type type)
        {
            return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return ComponentsInChildren(type, includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return ComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return ComponentsInChildren(type, includeInactive).ToArray();
        }

        IEnumerable<Component> ComponentsInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeSelfState) yield break;
            foreach (Component c in GetComponents(type)) yield return c;
            foreach (Transform child in transform.children.ToArray())
                foreach (Component c in child.gameObject.ComponentsInChildren(type, includeInactive))
                    yield return c;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transform; t != null; t = t.parentTransform)
            {
                if (!t.gameObject.activeInHierarchy && !isAsset) continue;
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            var found = new List<T>();
            for (Transform t = transform; t != null; t = t.parentTransform)
                if (includeInactive || t.gameObject.activeInHierarchy || isAsset)
                    found.AddRange(t.gameObject.GetComponents<T>());
            return found.ToArray();
        }

        /// <summary>An active GameObject by name, or by a path such as "A/B" ("/A/B" from a root).</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in Engine.SceneObjects().Where(g => g.transform.parentTransform == null && g.name == parts[0]))
                {
                    Transform t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.SceneObjects().FirstOrDefault(g => g.tagName == tag && g.activeInHierarchy);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        /// <summary>Calls the method of that name on every MonoBehaviour of this object, as the engine does.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                MethodInfo m = Messages.Find(c.GetType(), methodName, value);
                if (m == null) continue;
                received = true;
                Messages.Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
