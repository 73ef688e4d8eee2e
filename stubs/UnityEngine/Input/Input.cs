// Engine stand-in: Input (what the host hands over, wired with the input issues), KeyCode and Screen.
using System;
using System.Collections.Generic;
using System.Linq;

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

    /// <summary>What the host hands over: the mouse (or touch) and the keys, seen by the frame after the host acts.</summary>
    public static class Input
    {
        static readonly List<Action> pending = new List<Action>();
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        static Vector3 position, lastPosition;

        public static Vector3 mousePosition { get { return position; } }

        public static bool anyKey { get { return keysHeld.Count > 0 || held.Any(h => h); } }

        public static bool anyKeyDown { get { return keysDown.Count > 0 || down.Any(d => d); } }

        public static bool GetMouseButton(int button) { return held[button]; }

        public static bool GetMouseButtonDown(int button) { return down[button]; }

        public static bool GetMouseButtonUp(int button) { return up[button]; }

        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        /// <summary>The mouse axes follow the pointer's movement this frame; the device has no wheel.</summary>
        public static float GetAxis(string axisName)
        {
            switch (axisName)
            {
                case "Mouse X": return (position.x - lastPosition.x) * 0.1f;
                case "Mouse Y": return (position.y - lastPosition.y) * 0.1f;
                case "Mouse ScrollWheel": return 0f;
                default: throw new ArgumentException("Input Axis " + axisName + " is not setup.");
            }
        }

        static void Queue(Action change) { pending.Add(change); }

        /// <summary>Presses the pointer (mouse button 0, or a touch) at a screen point.</summary>
        internal static void Press(Vector2 at) { Queue(() => { position = at; held[0] = down[0] = true; }); }

        internal static void Move(Vector2 to) { Queue(() => position = to); }

        internal static void Release() { Queue(() => { held[0] = false; up[0] = true; }); }

        /// <summary>Taps a key: down and held for one frame, up the frame after.</summary>
        internal static void Tap(KeyCode key) { Queue(() => { keysHeld.Add(key); keysDown.Add(key); }); }

        internal static void BeginFrame()
        {
            lastPosition = position;
            Array.Clear(down, 0, 3);
            Array.Clear(up, 0, 3);
            keysHeld.ExceptWith(keysDown);
            keysDown.Clear();
            List<Action> now = new List<Action>(pending);
            pending.Clear();
            foreach (Action change in now) change();
        }

        internal static void Reset()
        {
            pending.Clear(); keysHeld.Clear(); keysDown.Clear();
            Array.Clear(held, 0, 3); Array.Clear(down, 0, 3); Array.Clear(up, 0, 3);
            position = lastPosition = Vector3.zero;
        }
    }

    /// <summary>The screen: 1080 x 1920 unless the host says otherwise.</summary>
    public static class Screen
    {
        public static int width { get; internal set; } = 1080;

        public static int height { get; internal set; } = 1920;

        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
    }
}
