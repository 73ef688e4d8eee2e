/*
 * Draws a GUI toggle each Draw call. Its label comes from a String variable when one is bound,
 * else from the localized message; its checked state is read from and written back to a Boolean
 * variable when bound, else kept in internalValue. Play returns false on every call.
 */
using UnityEngine;
using Inspector;
using Variable;
using Localization;

namespace Logic
{
	[AddComponentMenu("")]
	[Descriptor(Name = "GUI Checkbox")]
    [AdvancedInspector]
	public class GUICheckboxAction : LogicAction
	{
		[Help("VariableTextType")]
        [Inspect]
		public VariableBehaviour variableText;

        [Inspect]
        [Help("VariableValueType")]
		public VariableBehaviour variableValue;

		//
		// GUILabel
		//
        [Inspect]
		public Rect position;

        [Inspect]
		public bool useStyle;

        /// <summary>
        /// Used as the label only when variableText is unset or not a String variable.
        /// </summary>
        [Inspect("VariableText")]
		public TextID message = new TextID();

        /// <summary>
        /// Draw tints with this whether or not a style is used; the inspector lists it only when
        /// useStyle is off.
        /// </summary>
        [Inspect("IsUsingStyle", false)]
        [SerializeField]
		private Color color = Color.white;

        [Bypass]
        [Expandable]
        [Inspect("IsUsingStyle")]
        [CreateDerived]
		public GUIStyle style = new GUIStyle();

        /// <summary>
        /// Checked state kept between draws when no Boolean variable is bound.
        /// </summary>
        bool internalValue = false;

        /// <summary>
        /// True when no text variable is assigned, so the message is the label source.
        /// </summary>
        public bool IsVariableText() {
            return variableText == null;
        }

        public HelpAttribute VariableTextType() {
        	if (variableText != null && variableText.Type != VariableType.String) {
        		return new HelpAttribute(HelpType.Error, "Wrong Variable Type");
        	}

            return null;
        }

        public HelpAttribute VariableValueType() {
        	if (variableValue != null && variableValue.Type != VariableType.Boolean) {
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

            // GUI.color is global, so it is saved here and restored at the end to keep other GUI
            // code untinted.
            Color previousColor = GUI.color;

            GUI.color = color;
            
            string text;

            if (variableText != null && variableText.Type == VariableType.String) {
                text = (string) variableText.Value;
            }
            else {
                text = (string) message;
            }

            bool value;

            if (variableValue != null && variableValue.Type == VariableType.Boolean) {
                value = (bool) variableValue.Value;
            }
            else {
                value = internalValue;
            }

            if (useStyle) {
                value = GUI.Toggle(position, value, text, style);
            }
            else {
                value = GUI.Toggle(position, value, text);
            }

            if (variableValue != null && variableValue.Type == VariableType.Boolean) {
                variableValue.Value = value;
            }
            else {
                internalValue = value;
            }

            GUI.color = previousColor;
		}
	}
}
