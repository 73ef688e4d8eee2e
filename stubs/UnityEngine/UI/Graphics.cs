// Engine stand-in: the UI graphics (Graphic, Image, RawImage) keep their colour, sprite and texture; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>The canvas rebuild steps an element can be asked to run.</summary>
    public enum CanvasUpdate
    {
    }

    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        Sprite m_OverrideSprite;

        public Sprite sprite { get; set; }

        /// <summary>The sprite shown: the override when one is set, else the sprite.</summary>
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : sprite; }
            set { m_OverrideSprite = value; }
        }

        public float fillAmount { get; set; } = 1f;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }
}
