// Engine stand-in: the layout groups' settings and the helpers a derived layout uses; the layout maths come with the UI issues.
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
        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding) { throw new NotImplementedException(); }

        /// <summary>Anchors the child to the top-left and places it at pos with the size along the axis.</summary>
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size) { throw new NotImplementedException(); }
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

        public override void SetLayoutHorizontal() { throw new NotImplementedException(); }

        public override void SetLayoutVertical() { throw new NotImplementedException(); }
    }
}
