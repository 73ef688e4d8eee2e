// Engine stand-in: the immediate-mode GUI (controls answer the host's pointer, nothing is drawn) and GL.
using System;

namespace UnityEngine
{
    public enum ScaleMode { ScaleAndCrop = 1 }

    public class GUIStyle
    {
    }

    /// <summary>
    /// The immediate-mode GUI as the engine runs it in each OnGUI pass, without drawing: controls answer
    /// the host's pointer. Rects are in GUI space (y = 0 at the top of the screen), the pointer in
    /// screen space (y = 0 at the bottom). A button clicks when the pointer is released inside the
    /// rect it was pressed in; a slider follows the pointer while it is held after a press inside it.
    /// A disabled GUI (enabled false) draws its controls inert.
    /// </summary>
    public static class GUI
    {
        /// <summary>The rect of the control the pointer was pressed in, if any.</summary>
        static Rect? pressedControl;
        static int lastPassFrame;

        public static Color color { get; set; } = Color.white;

        public static bool enabled { get; set; } = true;

        /// <summary>The GUI pass of a frame: a new press (or a fresh engine) forgets the control pressed
        /// before, then every OnGUI runs.</summary>
        internal static void Pass()
        {
            if (Input.GetMouseButtonDown(0) || Time.frameCount <= lastPassFrame) pressedControl = null;
            lastPassFrame = Time.frameCount;
            Engine.CallAll("OnGUI");
        }

        static Vector2 Pointer { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }

        /// <summary>Takes a press that lands inside the rect; true while the pointer acts on this control.</summary>
        static bool Pressed(Rect position)
        {
            if (!enabled) return false;
            if (Input.GetMouseButtonDown(0) && position.Contains(Pointer)) pressedControl = position;
            return pressedControl.HasValue && pressedControl.Value.Equals(position);
        }

        static bool Clicked(Rect position)
        {
            return Pressed(position) && Input.GetMouseButtonUp(0) && position.Contains(Pointer);
        }

        public static void Label(Rect position, string text) { }

        public static void Label(Rect position, string text, GUIStyle style) { }

        public static bool Button(Rect position, string text) { return Clicked(position); }

        public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(position); }

        public static bool Toggle(Rect position, bool value, string text) { return Clicked(position) ? !value : value; }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return Toggle(position, value, text); }

        /// <summary>The host has no typing: the field keeps its text.</summary>
        public static string TextField(Rect position, string text) { return text; }

        public static string TextField(Rect position, string text, GUIStyle style) { return TextField(position, text); }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            if (!Pressed(position) || !(Input.GetMouseButton(0) || Input.GetMouseButtonDown(0))) return value;
            return Mathf.Lerp(leftValue, rightValue, Mathf.InverseLerp(position.xMin, position.xMax, Pointer.x));
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
        {
            return HorizontalSlider(position, value, leftValue, rightValue);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
    }

    /// <summary>Immediate drawing; there is no renderer here, so each call draws nothing.</summary>
    public static class GL
    {
        public const int LINES = 1;
        public const int QUADS = 7;

        public static void PushMatrix() { }

        public static void PopMatrix() { }

        public static void MultMatrix(Matrix4x4 m) { }

        public static void Begin(int mode) { }

        public static void End() { }

        public static void Color(Color c) { }

        public static void Vertex3(float x, float y, float z) { }
    }

    /// <summary>Editor drawing in the scene view; a running game never shows it.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
