// Engine stand-in: NavMesh's area names, as the project's settings number them.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class NavMesh
    {
        /// <summary>The engine's built-in areas; the project's own areas would be added by the host's settings.</summary>
        internal static readonly Dictionary<string, int> areas = new Dictionary<string, int>
        {
            { "Walkable", 0 }, { "Not Walkable", 1 }, { "Jump", 2 },
        };

        public static int GetAreaFromName(string areaName)
        {
            return areaName != null && areas.TryGetValue(areaName, out int area) ? area : -1;
        }
    }
}
