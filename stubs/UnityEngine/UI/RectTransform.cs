// Engine stand-in: RectTransform's rectangle; anchors and sizes are plain state, the layout maths come with the UI issues.
using System;

namespace UnityEngine
{
    public partial class RectTransform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        /// <summary>The rectangle in local space, worked out from the parent's rectangle, the anchors and the size.</summary>
        public Rect rect { get { throw new NotImplementedException(); } }

        public void SetSizeWithCurrentAnchors(Axis axis, float size) { throw new NotImplementedException(); }
    }

    /// <summary>Which of a RectTransform's properties a layout drives.</summary>
    [Flags]
    public enum DrivenTransformProperties
    {
        AnchoredPosition = 6,
        Anchors = 3840,
        SizeDelta = 12288,
    }

    /// <summary>Records the properties a layout drives, so the editor keeps them read-only; a running game ignores it.</summary>
    public struct DrivenRectTransformTracker
    {
        public void Add(Object driver, RectTransform rectTransform, DrivenTransformProperties drivenProperties)
        {
        }
    }
}
