using System;
using System.Collections.Generic;
using UnityEngine;

namespace Localization
{
    /// <summary>
    /// Serializable key of a localized text. Converting it to string, or calling ToString, gives
    /// the text in the current language.
    /// </summary>
    [Serializable]
    public class TextID
    {
        /// <summary>
        /// The string table of the game's language: one "KEY=text" line per text, \n for a line break.
        /// </summary>
        private const string TABLE_PATH = "Localization/en";

        private static Dictionary<string, string> table;

        public string key = string.Empty;

        /// <summary>
        /// The text of the key; a key the table lacks shows as itself.
        /// </summary>
        public static implicit operator string(TextID textID)
        {
            if (textID == null)
                return null;
            if (table == null)
                table = LoadTable();
            string text;
            return table.TryGetValue(textID.key, out text) ? text : textID.key;
        }

        public override string ToString()
        {
            return this;
        }

        private static Dictionary<string, string> LoadTable()
        {
            Dictionary<string, string> texts = new Dictionary<string, string>();
            TextAsset asset = Resources.Load(TABLE_PATH) as TextAsset;
            if (asset == null)
                return texts;
            foreach (string line in asset.text.Split('\n'))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                    texts[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).TrimEnd('\r').Replace("\\n", "\n");
            }
            return texts;
        }
    }
}
