/*
 * Draws a GUI label at a fixed rectangle each Draw call, with text from a bound String variable or
 * else from the localized message, in an optional GUIStyle and a tint color. Public properties
 * wrap the serialized fields for the inspector; Play returns false on every call.
 */
using UnityEngine;
using Inspector;
using Variable;
using Localization;

namespace Logic
{
	[AddComponentMenu("")]
	[Descriptor(Name = "GUI Label")]
    [AdvancedInspector]
	public class GUILabelAction : LogicAction
	{
        [SerializeField]
        TextID message = new TextID();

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
		/// Inspector help for VariableText: an error when the bound variable is not a String,
		/// otherwise none.
		/// </summary>
		public HelpAttribute VariableTextType() {
			if (variableText != null && variableText.Type != VariableType.String) {
				return new HelpAttribute(HelpType.Error, "Wrong Variable Type");
			}

			return null;
		}

        [SerializeField]
		VariableBehaviour variableText;
		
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
        /// Shown only while no text variable is assigned, since Draw uses it when no String
        /// variable is bound.
        /// </summary>
        [Inspect("IsVariableText")]
        public TextID Message {
            get {
                return message;
            }
            set {
                message = value;
            }
        }

        [Bypass]
        [Expandable]
        [CreateDerived]
        [Inspect("IsUsingStyle")]
        public GUIStyle Style {
            get {
                return style;
            }
            set {
                style = value;
            }
        }
		
        /// <summary>
        /// Listed only without a style, though Draw applies the tint in both cases.
        /// </summary>
        [Inspect("IsUsingStyle", false)]
		public Color Color {
			get {
				return color;
			}
			set {
				color = value;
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

        public bool IsVariableText() {
            return VariableText == null;
        }

        public bool IsUsingStyle() {
            return UseStyle;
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

            // Saved and restored around the label because GUI.color stays set for all later GUI
            // calls.
            Color previousColor = GUI.color;

            GUI.color = Color;
            
            string text;

            // The type is checked before the cast, so a variable of another type falls back to
            // message instead of failing the cast.
            if (variableText != null && variableText.Type == VariableType.String) {
                text = (string) variableText.Value;
            }
            else {
                text = (string) message;
            }

            if (useStyle) {
                GUI.Label(position, text, style);
            }
            else {
                GUI.Label(position, text);
            }

            GUI.color = previousColor;
		}
	}
}
