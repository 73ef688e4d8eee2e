// Engine stand-in: Input (what the host hands over, wired with the input issues), KeyCode and Screen.
using System;

namespace UnityEngine
{
    /// <summary>The keys the game reads, numbered as the engine numbers them.</summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        C = 99,
        S = 115,
        W = 119,
        LeftAlt = 308,
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { throw new NotImplementedException(); } }

        public static bool anyKey { get { throw new NotImplementedException(); } }

        public static bool anyKeyDown { get { throw new NotImplementedException(); } }

        public static bool GetMouseButton(int button) { throw new NotImplementedException(); }

        public static bool GetMouseButtonDown(int button) { throw new NotImplementedException(); }

        public static bool GetMouseButtonUp(int button) { throw new NotImplementedException(); }

        public static bool GetKey(KeyCode key) { throw new NotImplementedException(); }

        public static bool GetKeyDown(KeyCode key) { throw new NotImplementedException(); }

        public static float GetAxis(string axisName) { throw new NotImplementedException(); }
    }

    /// <summary>The screen: 1080 x 1920 unless the host says otherwise.</summary>
    public static class Screen
    {
        public static int width { get; internal set; } = 1080;

        public static int height { get; internal set; } = 1920;

        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
    }
}
