using System;

namespace Localization
{
    /// <summary>
    /// Serializable key of a localized text. Converting it to string, or calling ToString, gives
    /// the text in the current language.
    /// </summary>
    [Serializable]
    public class TextID
    {
        public static implicit operator string(TextID textID)
        {
            throw new System.NotImplementedException();
        }

        public override string ToString()
        {
            throw new System.NotImplementedException();
        }
    }
}
