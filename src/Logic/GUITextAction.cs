/*
 * Draws a single-line GUI text field each Draw call. The text is read from and written back to a
 * bound String variable, or, without one, kept in internalValue between draws; properties wrap the
 * serialized fields for the inspector, and Play returns false on every call.
 */
using UnityEngine;
using Inspector;
using Variable;

namespace Logic
{
	[AddComponentMenu("")]
	[Descriptor(Name = "GUI Text")]
    [AdvancedInspector]
	public class GUITextAction : LogicAction
	{
		[SerializeField]
		VariableBehaviour variableText;

		[Inspect]
		[Help("VariableTextType")]
		public VariableBehaviour VariableText {
			get {
				return variableText;
			}
			set {
				variableText = value;
			}
		}

		/// <summary>
		/// Inspector help for VariableText: an error when the bound variable is not a String.
		/// </summary>
		public HelpAttribute VariableTextType() {
			if (variableText != null && variableText.Type != VariableType.String) {
				return new HelpAttribute(HelpType.Error, "Wrong Variable Type");
			}

			return null;
		}

        /// <summary>
        /// Field contents when no String variable is bound; starts empty and persists while the
        /// component lives.
        /// </summary>
        string internalValue = string.Empty;
		
		//
		// GUILabel
		//
		[Inspect]
		public Rect Position {
			get {
				return position;
			}
			set {
				position = value;
			}
		}
		
        [Inspect]
		public bool UseStyle {
			get {
				return useStyle;
			}
			set {
				useStyle = value;
			}
		}
		
        /// <summary>
        /// The inspector hides this when UseStyle is set, but Draw applies the tint either way.
        /// </summary>
        [Inspect("UseStyle", false)]
		public Color Color {
			get {
				return color;
			}
			set {
				color = value;
			}
		}

		[Inspect("UseStyle", true)]
		[Bypass]
        [Expandable]
        [CreateDerived]
        public GUIStyle Style {
            get {
                return style;
            }
            set {
                style = value;
            }
        }

		[SerializeField]
        Rect position;

		[SerializeField]
        bool useStyle;

        [SerializeField]
        Color color = Color.white;

        [SerializeField]
        GUIStyle style = new GUIStyle();
		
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

            // Restored at the end so the tint does not leak into later GUI calls.
            Color previousColor = GUI.color;

            GUI.color = Color;
            
            string text;

            if (variableText != null && variableText.Type == VariableType.String) {
                text = (string) variableText.Value;
            }
            else {
                text = internalValue;
            }

            if (useStyle) {
                text = GUI.TextField(position, text, style);
            }
            else {
                text = GUI.TextField(position, text);
            }

            // Same check as the read, so input typed into the field is kept only where it was read
            // from.
            if (variableText != null && variableText.Type == VariableType.String) {
                variableText.Value = text;
            }
            else {
                internalValue = text;
            }

            GUI.color = previousColor;
		}
	}
}
