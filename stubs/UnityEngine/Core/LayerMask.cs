// Engine stand-in: layers by name, the built-in ones and the project's, as its settings number them.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        /// <summary>The engine's built-in layers, then the project's own (8 and up).</summary>
        internal static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "Character", 8 }, { "CharacterInput", 9 }, { "HookCollider", 10 }, { "Collectable", 11 },
        };

        public static int NameToLayer(string layerName)
        {
            return layerName != null && layers.TryGetValue(layerName, out int layer) ? layer : -1;
        }
    }
}
