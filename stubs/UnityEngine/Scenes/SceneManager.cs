// Engine stand-in: SceneManager and Scene; loading the host's scenes comes with the scene issues.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_Name;

        public string name { get { return m_Name; } }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { throw new NotImplementedException(); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { throw new NotImplementedException(); }
    }
}
