using System;
using UnityEngine;

namespace Localization
{
    /// <summary>
    /// Serializable key of a localized texture; converting it gives the texture for the current
    /// language.
    /// </summary>
    [Serializable]
    public class TextureID
    {
        public string key = string.Empty;

        [NonSerialized]
        private Texture2D texture;

        /// <summary>
        /// The texture of the key. No art ships with the game, so it is a blank texture named after
        /// the key.
        /// </summary>
        public static implicit operator Texture2D(TextureID textureID)
        {
            if (textureID == null)
                return null;
            if (textureID.texture == null)
                textureID.texture = new Texture2D { name = textureID.key };
            return textureID.texture;
        }
    }
}
