// Engine stand-in: the device side of Application (scene name, connectivity, URLs, quitting); the host's answers come with later issues.
using System;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable = 0 }

    public static partial class Application
    {
        public static string loadedLevelName { get { throw new NotImplementedException(); } }

        public static NetworkReachability internetReachability { get { throw new NotImplementedException(); } }

        public static void OpenURL(string url) { throw new NotImplementedException(); }

        public static void Quit() { throw new NotImplementedException(); }
    }
}
