// Engine stand-in: the immediate-mode GUI and GL; colour and enabled are plain state, drawing and clicks come with later issues.
using System;

namespace UnityEngine
{
    public enum ScaleMode { ScaleAndCrop = 1 }

    public class GUIStyle
    {
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;

        public static bool enabled { get; set; } = true;

        public static void Label(Rect position, string text) { throw new NotImplementedException(); }

        public static void Label(Rect position, string text, GUIStyle style) { throw new NotImplementedException(); }

        public static bool Button(Rect position, string text) { throw new NotImplementedException(); }

        public static bool Button(Rect position, string text, GUIStyle style) { throw new NotImplementedException(); }

        public static bool Toggle(Rect position, bool value, string text) { throw new NotImplementedException(); }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { throw new NotImplementedException(); }

        public static string TextField(Rect position, string text) { throw new NotImplementedException(); }

        public static string TextField(Rect position, string text, GUIStyle style) { throw new NotImplementedException(); }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { throw new NotImplementedException(); }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
        {
            throw new NotImplementedException();
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
            throw new NotImplementedException();
        }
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

        public static void DrawSphere(Vector3 center, float radius) { throw new NotImplementedException(); }
    }
}
