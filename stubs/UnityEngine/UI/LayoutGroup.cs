// Engine stand-in: the layout groups' settings, the helpers a derived layout uses, and the grid's placement of its children (children aligned to the upper left).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        [NonSerialized] protected DrivenRectTransformTracker m_Tracker;

        public RectOffset padding { get; set; } = new RectOffset();

        protected RectTransform rectTransform { get { return transform as RectTransform; } }

        /// <summary>The active children that have a RectTransform, in sibling order: the ones the layout places.</summary>
        protected List<RectTransform> rectChildren
        {
            get
            {
                var list = new List<RectTransform>();
                for (int i = 0; i < transform.childCount; i++)
                    if (transform.GetChild(i) is RectTransform child && child.gameObject.activeInHierarchy) list.Add(child);
                return list;
            }
        }

        public abstract void SetLayoutHorizontal();

        public abstract void SetLayoutVertical();

        /// <summary>Where the children start along the axis, from the padding, the alignment and the space they need.</summary>
        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding) { return axis == 0 ? padding.left : padding.top; }

        /// <summary>Anchors the child to the top-left and places it at pos with the size along the axis.</summary>
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            Vector2 anchorMin = rect.anchorMin, anchorMax = rect.anchorMax, sizeDelta = rect.sizeDelta, position = rect.anchoredPosition;
            anchorMin[axis] = anchorMax[axis] = axis == 0 ? 0f : 1f;
            sizeDelta[axis] = size;
            position[axis] = axis == 0 ? pos + size * 0.5f : -pos - size * 0.5f;
            rect.anchorMin = anchorMin; rect.anchorMax = anchorMax; rect.sizeDelta = sizeDelta; rect.anchoredPosition = position;
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft = 0, UpperRight = 1, LowerLeft = 2, LowerRight = 3 }

        public enum Axis { Horizontal = 0 }

        public enum Constraint { FixedColumnCount = 1, FixedRowCount = 2 }

        [SerializeField] protected Constraint m_Constraint;
        [SerializeField] protected int m_ConstraintCount = 2;

        protected GridLayoutGroup()
        {
        }

        public Corner startCorner { get; set; } = Corner.UpperLeft;
        public Axis startAxis { get; set; } = Axis.Horizontal;
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; } = Vector2.zero;

        public override void SetLayoutHorizontal() { SetCellsAlongAxis(0); }

        public override void SetLayoutVertical() { SetCellsAlongAxis(1); }

        /// <summary>Rows (or columns) of cells from the start corner, as many per line as the constraint or the width allows.</summary>
        void SetCellsAlongAxis(int axis)
        {
            List<RectTransform> children = rectChildren;
            Vector2 size = rectTransform.rect.size;
            int perLine = m_Constraint == Constraint.FixedColumnCount ? m_ConstraintCount
                : m_Constraint == Constraint.FixedRowCount ? Mathf.CeilToInt(children.Count / (float)m_ConstraintCount - 0.001f)
                : Mathf.Max(1, Mathf.FloorToInt((size.x - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x)));
            int columns = Mathf.Clamp(perLine, 1, Mathf.Max(1, children.Count)), rows = Mathf.Max(1, Mathf.CeilToInt(children.Count / (float)columns));
            float start = GetStartOffset(axis, axis == 0 ? columns * cellSize.x + (columns - 1) * spacing.x : rows * cellSize.y + (rows - 1) * spacing.y);
            for (int i = 0; i < children.Count; i++)
            {
                int column = i % columns, row = i / columns;
                if ((int)startCorner % 2 == 1) column = columns - 1 - column;
                if ((int)startCorner / 2 == 1) row = rows - 1 - row;
                SetChildAlongAxis(children[i], axis, start + (cellSize[axis] + spacing[axis]) * (axis == 0 ? column : row), cellSize[axis]);
            }
        }
    }
}
