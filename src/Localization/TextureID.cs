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
        public static implicit operator Texture2D(TextureID textureID)
        {
            throw new System.NotImplementedException();
        }
    }
}
