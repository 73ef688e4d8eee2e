using UnityEngine;
using Inspector;

namespace Logic
{
    [Descriptor(Name = "GUI Button")]
    [AdvancedInspector]
    [AddComponentMenu("")]
    public class GUIButtonCondition : LogicCondition
    {
        [Inspect]
        public bool useStyle;
        [Inspect]
        public Rect position;
        [CreateDerived]
        [Bypass, Expandable]
        [Inspect("IsStyle", true)]
        public GUIStyle style = new GUIStyle();
        [Inspect("IsStyle", false)]
        public Color color = Color.white;
        [Inspect]
        public Localization.TextID message = new Localization.TextID();

        private bool pressed;

        public bool IsStyle()
        {
            return useStyle;
        }

        public override void Enable()
        {
            pressed = false;
        }

        public override bool Play()
        {
            return pressed;
        }

        /// <summary>
        /// IMGUI can call Draw several times per frame, and only the pass of the click reports it,
        /// so a click is kept until the next Enable.
        /// </summary>
        public override void Draw()
        {
            base.Draw();
            
            // Temporary tint color
            Color old = GUI.color;
            GUI.color = color;

            if (useStyle)
            {
                pressed |= GUI.Button(position, (string)message, style);
            }
            else
            {
                pressed |= GUI.Button(position, (string)message);
            }

            // The previous tint is restored so later GUI drawing keeps its own color.
            GUI.color = old;
        }
    }
}
