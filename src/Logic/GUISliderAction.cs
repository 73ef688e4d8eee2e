/*
 * Draws a horizontal GUI slider between minValue and maxValue that edits a bound Float variable
 * each Draw call. Without such a variable the slider is drawn disabled at minValue and nothing is
 * stored; Play returns false on every call.
 */
using UnityEngine;
using Inspector;
using Variable;

namespace Logic
{
	[AddComponentMenu("")]
	[Descriptor(Name = "GUI Slider")]
    [AdvancedInspector]
	public class GUISliderAction : LogicAction
	{
		[Inspect]
        [Help("VariableValueType")]
		public VariableBehaviour variableValue;

		//
		// GUILabel
		//
        [Inspect]
		public float minValue;

        [Inspect]
		public float maxValue;

        [Inspect]
		public Rect position;

        [Inspect]
		public bool useStyle;

        /// <summary>
        /// Draw tints with this in both cases; the inspector lists it only when useStyle is off.
        /// </summary>
        [Inspect("IsUsingStyle", false)]
        public Color color = Color.white;

        [Bypass]
        [Expandable]
        [Inspect("IsUsingStyle", true)]
        [CreateDerived]
        [SerializeField]
        GUIStyle styleSlider = new GUIStyle();

        [Bypass]
        [Expandable]
        [Inspect("IsUsingStyle", true)]
        [CreateDerived]
        [SerializeField]
        GUIStyle styleThumb = new GUIStyle();

        public HelpAttribute VariableValueType() {
            if (variableValue != null && variableValue.Type != VariableType.Float) {
                return new HelpAttribute(HelpType.Error, "Wrong Variable Type");
            }
            
            return null;
        }

        public bool IsUsingStyle() {
            return useStyle;
        }
		
		//
		// Events
		//
		public override bool Play ()
		{
			return false;
		}
		
		public override void Draw ()
		{
            base.Draw ();

            Color previousColor = GUI.color;

            GUI.color = color;

            // Start value when no Float variable is bound; with minValue 0 and maxValue 10, a
            // variable holding 2.5 puts the thumb a quarter of the way along.
            float value = minValue;

            if (variableValue != null && variableValue.Type == VariableType.Float) {
                value = (float) variableValue.Value;
            }
            else {
                // Greys out and blocks input for the slider, since there is nowhere to store a
                // change.
                GUI.enabled = false;
            }
            
            if (useStyle) {
                value = GUI.HorizontalSlider(position, value, minValue, maxValue, styleSlider, styleThumb);
            }
            else {
                value = GUI.HorizontalSlider(position, value, minValue, maxValue);
            }

            // The result is written back only to a Float variable.
            if (variableValue != null && variableValue.Type == VariableType.Float) {
                variableValue.Value = value;
            }
            
            // GUI.enabled is set back to true, not to its earlier value, and GUI.color is
            // restored.
            GUI.enabled = true;
            GUI.color = previousColor;
		}
	}
}
