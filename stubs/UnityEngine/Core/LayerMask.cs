// Engine stand-in: layers by name, as the project's settings number them.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        /// <summary>The engine's built-in layers; the project's own layers are added by the host's settings.</summary>
        internal static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
        };

        public static int NameToLayer(string layerName)
        {
            return layerName != null && layers.TryGetValue(layerName, out int layer) ? layer : -1;
        }
    }
}
