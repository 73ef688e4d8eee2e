/*
 * Draws a TextureID's texture in a fixed rectangle each Draw call, with the tint, scale mode,
 * alpha blending and aspect ratio passed to GUI.DrawTexture. Play returns false on every call.
 */
using UnityEngine;
using Inspector;
using Localization;

namespace Logic
{
	[AddComponentMenu("")]
	[Descriptor(Name = "GUI Texture")]
    [AdvancedInspector]
	public class GUITextureAction : LogicAction
	{
		[SerializeField]
        TextureID texture;
        
		[SerializeField]
        Rect position = new Rect(0,0,0,0);

		[SerializeField]
		Color color = Color.white;

		[SerializeField]
		ScaleMode scaleMode = ScaleMode.ScaleAndCrop;

		[SerializeField]
        bool alphaBlend = true;

		/// <summary>
		/// Passed to GUI.DrawTexture, where 0 means using the texture's own aspect; the default 1
		/// treats the image as square.
		/// </summary>
		[SerializeField]
        float imageAspect = 1.0f;

		[Inspect]
		public TextureID Texture {
			get {
				return texture;
			}
			set {
				texture = value;
			}
		}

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
		public Color Color {
			get {
				return color;
			}
			set {
				color = value;
			}
		}

        [Inspect]
		public ScaleMode ScaleMode {
			get {
				return scaleMode;
			}
			set {
				scaleMode = value;
			}
		}

        [Inspect]
		public bool AlphaBlend {
			get {
				return alphaBlend;
			}
			set {
				alphaBlend = value;
			}
		}

        [Inspect]
		public float ImageAspect {
			get {
				return imageAspect;
			}
			set {
				imageAspect = value;
			}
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
            
            // No TextureID assigned means nothing to draw, and GUI.color is left untouched.
            if (texture == null) return;

            Color previousColor = GUI.color;

            GUI.color = Color;

			GUI.DrawTexture(position, (Texture2D)texture, scaleMode, alphaBlend, imageAspect);

            GUI.color = previousColor;
		}
	}
}
