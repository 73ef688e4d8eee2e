using System;


namespace TMPro
{
    /// <summary>
    /// As a struct, assigning or passing one copies all three indices, so changes to a copy stay
    /// local.
    /// </summary>
    public struct TMP_SpriteInfo
    {
        public int spriteIndex;
        public int characterIndex;
        public int vertexIndex;
    }


    /// <summary>
    /// Structure containing information about individual pages of text.
    /// </summary>
    public struct TMP_PageInfo
    {
        /// <summary>
        /// A page read through a List indexer is a copy, whereas an array element can be changed in
        /// place.
        /// </summary>
        public int firstCharacterIndex;
        public int lastCharacterIndex;
        public float ascender;
        public float baseLine;
        public float descender;
    }


    /// <summary>
    /// Tag Attribute.
    /// </summary>
    public struct TagAttribute
    {
        /// <summary>
        /// startIndex and length mark a span, e.g. start 4 with length 3 covers indices 4 to 6.
        /// </summary>
        public int startIndex;
        public int length;
        public int hashCode;
    }


    /// <summary>
    /// Dictionary containing the attributes of XML tags.
    /// </summary>
    public struct XML_TagAttribute
    {
        /// <summary>
        /// Tag name Hashcode.
        /// </summary>
        public int nameHashCode;

        /// <summary>
        /// Value Type.
        /// </summary>
        public TagType valueType;

        /// <summary>
        /// Index of the start of <value> tag.
        /// </summary>
        public int valueStartIndex;

        /// <summary>
        /// Index of the decimal position.
        /// </summary>
        public int valueDecimalIndex;

        /// <summary>
        /// Number of characters that compose the value.
        /// </summary>
        public int valueLength;

        /// <summary>
        /// Value HashCode.
        /// </summary>
        public int valueHashCode;
    }
}
