// Engine stand-in: SceneManager loads the scenes the host supplies, each a list of root prefabs from Resources.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_Name;

        public string name { get { return m_Name; } }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, string[]> scenes = new Dictionary<string, string[]>();
        static string active = "";

        public static Scene GetActiveScene() { return new Scene { m_Name = active }; }

        /// <summary>Destroys what is not kept across scenes and creates the scene's root objects.</summary>
        internal static void Load(string sceneName)
        {
            if (!scenes.TryGetValue(sceneName, out string[] roots))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in Engine.SceneObjects().Where(g => g.transform.parent == null && !g.dontDestroyOnLoad))
                Engine.DestroyNow(go);
            active = sceneName;
            foreach (string path in roots)
            {
                GameObject prefab = Resources.Load<GameObject>(path);
                if (prefab == null) { Debug.LogError("Scene " + sceneName + ": no prefab at Resources/" + path); continue; }
                // A scene's objects wake under their own names, with no "(Clone)".
                bool active = prefab.activeSelf;
                prefab.SetActive(false);
                GameObject root = Object.Instantiate(prefab);
                prefab.SetActive(active);
                root.name = prefab.name;
                root.SetActive(active);
            }
        }

        /// <summary>The scene loads at the next frame; the operation is done once it has.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.AtNextFrame(() => { Load(sceneName); operation.progress = 1f; operation.isDone = true; });
            return operation;
        }

        internal static void Reset() { scenes.Clear(); active = ""; }
    }
}
