using System;


namespace TMPro
{
    /// <summary>
    /// The current character found in a <see cref="string"/> of text. A character can be text or a sprite.
    /// </summary>
    public enum TMP_TextElementType
    {
        /// <summary>
        /// A representation of a letter or symbol that can be rendered by TextMeshPro.
        /// </summary>
        Character,
        /// <summary>
        /// An element of a <see cref="TMP_SpriteAsset"/>.
        /// </summary>
        Sprite
    }


    /// <summary>
    /// Location of the text caret.
    /// </summary>
    public enum CaretPosition { None, Left, Right };


    /// <summary>
    /// Numbered implicitly; Percentage is 0 and so the default.
    /// </summary>
    public enum MaskingOffsetMode { Percentage, Pixel };


    /// <summary>
    /// Event types
    /// </summary>
    public enum Compute_DistanceTransform_EventTypes { Processing, Completed }


    /// <summary>
    /// Modes used by the vertex sorting algorithm
    /// </summary>
    public enum VertexSortingOrder { Normal = 0, Reverse = 1, Depth = 2 }


    /// <summary>
    /// Explicit values from 0 to 2; MaskOff, at 0, is what a field left unset holds.
    /// </summary>
    public enum MaskingTypes { MaskOff = 0, MaskHard = 1, MaskSoft = 2 }


    /// <summary>
    /// Render is 0xFF, with all eight low bits set, while DontRender is zero.
    /// </summary>
    public enum TextRenderFlags { DontRender = 0x0, Render = 0xFF }


    /// <summary>
    /// Explicit values from 0 to 5. Unity serializes enum fields by number, so renumbering changes
    /// saved settings.
    /// </summary>
    public enum TextOverflowModes { Overflow = 0, Ellipsis = 1, Masking = 2, Truncate = 3, ScrollRect = 4, Page = 5 };


    /// <summary>
    /// X and Y offset Modes 
    /// </summary>
    public enum TextureMappingOptions { Character = 0, Line = 1 , Paragraph = 2, MatchAspect = 3 }


    /// <summary>
    /// <para>Tag Type.</para>
    /// <para>Value Type = 1 when tag parameter is interpreted as numerical value.</para>
    /// <para>Value Type = 2 when tag parameter is interpreted as string value.</para>
    /// <para>Value Type = 4 when tag parameter is interpreted as color value.</para>
    /// </summary>
    public enum TagType { None = 0, NumericalValue = 1, StringValue = 2, ColorValue = 4 }


    /// <summary>
    /// <para>Units used tag parameters.</para>
    /// <para>Pixels: Tag paramer is in pixel units.</para>
    /// <para>em: Tag parameter is in 1/100th em.</para>
    /// <para>Percentage: Tag parameter is a percentage.</para>
    /// </summary>
    public enum TagUnits { Pixels = 0, FontUnits = 1, Percentage = 2 }
}
