// Engine stand-in: the device side of Application: the scene, the save folder and connectivity the host sets; URLs and quitting are logged.
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

    public static partial class Application
    {
        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }

        /// <summary>The folder where the game keeps its saves: the host's choice.</summary>
        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "game-save");

        internal static bool online;

        public static NetworkReachability internetReachability
        {
            get { return online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        /// <summary>No browser opens here: the request is logged.</summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

        /// <summary>The host decides whether to stop: the request is logged and handed to it.</summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            EngineHost.RaiseQuit();
        }
    }
}
