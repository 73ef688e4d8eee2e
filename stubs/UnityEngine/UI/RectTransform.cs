// Engine stand-in: RectTransform's rectangle, worked out from the parent's, the anchors and the size, about a centred pivot.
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

        /// <summary>The rectangle in local space, worked out from the parent's rectangle, the anchors and the size;
        /// a root canvas covers the screen.</summary>
        public Rect rect
        {
            get
            {
                Vector2 size = parent == null && GetComponent<Canvas>() != null ? new Vector2(Screen.width, Screen.height)
                    : Vector2.Scale(ParentSize(), anchorMax - anchorMin) + sizeDelta;
                return new Rect(-size * 0.5f, size);
            }
        }

        /// <summary>Sets the size along the axis, keeping the anchors.</summary>
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 delta = sizeDelta;
            delta[(int)axis] = size - ParentSize()[(int)axis] * (anchorMax[(int)axis] - anchorMin[(int)axis]);
            sizeDelta = delta;
        }

        Vector2 ParentSize() { return parent is RectTransform p ? p.rect.size : Vector2.zero; }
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
