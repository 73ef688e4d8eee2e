// Engine stand-in: the frame loop (with the physics step and mouse messages), the scene's objects, the messages and the host's controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>What the host (the player, or a test) uses to run the engine: reset it and step frames.</summary>
    public static class EngineHost
    {
        /// <summary>Called after each FixedUpdate pass and the 2D physics step.</summary>
        public static event Action PhysicsStep;

        /// <summary>Called when the game asks to quit (Application.Quit).</summary>
        public static event Action Quitting;

        /// <summary>Destroys every object, forgets loaded assets, scenes and input, and restarts time: a fresh engine.</summary>
        public static void Reset()
        {
            Engine.Clear();
            Time.Reset();
            Random.Reset();
            Resources.ClearCache();
            Input.Reset();
            SceneManager.Reset();
            Screen.width = 1080; Screen.height = 1920;
            Application.online = false;
            WWW.webServer = null;
            Application.ClearLogListeners();
            DeviceSettings.Reset();
            Shader.globalMaximumLOD = int.MaxValue;
            Physics2D.Reset(); MouseEvents.Reset(); UI.Selectable.allSelectables.Clear();
            PhysicsStep = null; Quitting = null;
        }

        /// <summary>The folder where the game keeps its saves.</summary>
        public static string SaveFolder { get { return Application.persistentDataPath; } set { Application.persistentDataPath = value; } }

        /// <summary>Whether the device reaches the internet.</summary>
        public static bool Online { get { return Application.online; } set { Application.online = value; } }

        /// <summary>"127.0.0.1:PORT": the web server on this machine that answers the requests to other hosts; null, none.</summary>
        public static string WebServer { get { return WWW.webServer; } set { WWW.webServer = value; } }

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

        /// <summary>Adds a scene: the Resources paths of the prefabs that are its root objects.</summary>
        public static void AddScene(string name, params string[] rootPrefabs) { SceneManager.scenes[name] = rootPrefabs; }

        /// <summary>Loads a scene at once, as the engine loads the first one.</summary>
        public static void LoadScene(string name) { SceneManager.Load(name); }

        /// <summary>Pointer and keys, seen by the next frame.</summary>
        public static void Press(float x, float y) { Input.Press(new Vector2(x, y)); }
        public static void MovePointer(float x, float y) { Input.Move(new Vector2(x, y)); }
        public static void Release() { Input.Release(); }
        public static void TapKey(KeyCode key) { Input.Tap(key); }

        internal static void RaiseQuit() { Quitting?.Invoke(); }

        public static void Step()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            Engine.RunFrameActions();
            Engine.RunStarts();
            Time.fixedAccumulator += Time.deltaTime;
            while (Time.fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                Time.fixedAccumulator -= Time.fixedDeltaTime;
                Time.BeginFixedStep();
                Engine.CallAll("FixedUpdate");
                Physics2D.Simulate();
                PhysicsStep?.Invoke();
                Time.EndFixedStep();
            }
            Engine.RunStarts();
            MouseEvents.Send();
            Engine.CallAll("Update");
            Coroutines.Resume(Coroutines.Phase.NextFrame);
            Animator.AdvanceAll();
            Engine.CallAll("LateUpdate");
            GUI.Pass();
            Coroutines.Resume(Coroutines.Phase.EndOfFrame);
            // Objects given to Destroy go only here, after the end-of-frame coroutines, while
            // Unity destroys them after the Update loop and before rendering, so before
            // WaitForEndOfFrame resumes.
            Engine.ProcessDestroys();
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Step(); }

        /// <summary>Steps as many frames as the given unscaled time takes.</summary>
        public static void Seconds(float seconds) { Frames((int)Math.Ceiling(seconds / Time.frameLength - 1e-4)); }
    }

    internal static class Engine
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<ScriptableObject> scriptables = new List<ScriptableObject>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();

        static readonly List<Action> frameActions = new List<Action>();

        /// <summary>Runs an action at the start of the next frame (a scene load, say).</summary>
        internal static void AtNextFrame(Action action) { frameActions.Add(action); }

        internal static void RunFrameActions()
        {
            Action[] now = frameActions.ToArray();
            frameActions.Clear();
            foreach (Action action in now) action();
        }

        internal static void Clear()
        {
            frameActions.Clear();
            foreach (GameObject go in scene.ToArray()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            scene.Clear(); behaviours.Clear(); scriptables.Clear(); pendingDestroys.Clear();
            Coroutines.Clear();
        }

        internal static void Register(GameObject go) { scene.Add(go); }

        internal static void Register(ScriptableObject so) { scriptables.Add(so); }

        internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToArray(); }

        internal static IEnumerable<ScriptableObject> LiveScriptableObjects() { return scriptables.Where(s => !s.destroyed).ToArray(); }

        /// <summary>Puts a tree built as an asset (an Instantiate clone) into the scene and wakes it.</summary>
        internal static void AddToScene(GameObject root)
        {
            foreach (GameObject go in Subtree(root)) { go.isAsset = false; Register(go); }
            if (root.activeInHierarchy) Activate(root);
        }

        internal static IEnumerable<GameObject> Subtree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToArray())
                foreach (GameObject go in Subtree(child.gameObject)) yield return go;
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.owner.activeInHierarchy) Awaken(c);
        }

        static void Awaken(Component c)
        {
            if (c.awoken || c.destroyed) return;
            c.awoken = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            behaviours.Add(mb);
            Messages.Send(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.owner.activeInHierarchy) Messages.Send(mb, "OnEnable");
        }

        /// <summary>Wakes or re-enables what became active in the subtree (objects whose own flag is off stay asleep).</summary>
        static void Activate(GameObject go)
        {
            if (!go.activeSelfState || go.destroyed) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (!c.awoken) Awaken(c);
                else if (c is Behaviour b && b.enabled && !c.destroyed) Messages.Send(b, "OnEnable");
            }
            foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            if (!go.activeSelfState || go.destroyed) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) mb.StopAllCoroutines();
                if (c.awoken && c is Behaviour b && b.enabled && !c.destroyed) Messages.Send(b, "OnDisable");
            }
            foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject);
        }

        internal static void HierarchyActivationChanged(GameObject go, bool wasActive)
        {
            if (go.isAsset || go.destroyed) return;
            bool nowActive = go.activeInHierarchy;
            if (nowActive == wasActive) return;
            if (nowActive) Activate(go);
            else
            {
                bool own = go.activeSelfState;
                go.activeSelfState = true;
                Deactivate(go);
                go.activeSelfState = own;
            }
        }

        internal static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started || mb.destroyed || !mb.enabled || !mb.owner.activeInHierarchy) continue;
                mb.started = true;
                object result = Messages.Send(mb, "Start");
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
        }

        internal static void CallAll(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.started || !mb.enabled || !mb.owner.activeInHierarchy) continue;
                Messages.Send(mb, message, args);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, delay <= 0f ? float.NegativeInfinity : Time.time + delay));
        }

        internal static void ProcessDestroys()
        {
            var due = pendingDestroys.Where(p => p.Value <= Time.time).ToList();
            pendingDestroys.RemoveAll(p => p.Value <= Time.time);
            foreach (var p in due) DestroyNow(p.Key);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                bool active = go.activeInHierarchy;
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                go.transform.parentTransform = null;
                if (active) Deactivate(go);
                foreach (GameObject g in Subtree(go).ToArray())
                {
                    foreach (Component c in g.components.ToArray())
                        if (c.awoken && c is MonoBehaviour mb) Messages.Send(mb, "OnDestroy");
                    g.destroyed = true;
                    foreach (Component c in g.components) { c.destroyed = true; if (c is MonoBehaviour mb) behaviours.Remove(mb); }
                    scene.Remove(g);
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb)
                {
                    mb.StopAllCoroutines();
                    if (mb.awoken && mb.enabled && mb.owner.activeInHierarchy) Messages.Send(mb, "OnDisable");
                    if (mb.awoken) Messages.Send(mb, "OnDestroy");
                    behaviours.Remove(mb);
                }
                comp.destroyed = true;
                comp.owner.components.Remove(comp);
            }
            else if (obj is ScriptableObject so)
            {
                Messages.Send(so, "OnDisable");
                Messages.Send(so, "OnDestroy");
                so.destroyed = true;
                scriptables.Remove(so);
            }
            else obj.destroyed = true;
        }
    }

    /// <summary>Finds and calls the engine's messages (Awake, Update...) by name, as the engine does.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int argCount = 0)
        {
            var key = (type, name, argCount);
            if (cache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition);
                if (found != null) break;
            }
            cache[key] = found;
            return found;
        }

        /// <summary>The receiver SendMessage picks: a method taking the value, or taking nothing.</summary>
        internal static MethodInfo Find(Type type, string name, object value)
        {
            MethodInfo m = Find(type, name, 1);
            if (m != null && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value))) return m;
            return Find(type, name, 0);
        }

        internal static object Send(Object target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args == null ? 0 : args.Length);
            return m == null ? null : Invoke(target, m, args == null || args.Length == 0 ? null : args);
        }

        internal static object Invoke(Object target, MethodInfo method, object[] args)
        {
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target); }
            return null;
        }
    }
}
