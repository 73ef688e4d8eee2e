// Engine stand-in: the project's settings that the engine reads (its layers, sorting layers and tags).
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class ProjectSettings
    {
        /// <summary>The sorting layers, by id: the engine's Default and the view layers the game draws on.</summary>
        internal static readonly List<string> sortingLayers = new List<string> { "Default", "Back", "Main", "Prompt", "Modal" };
    }
}
