using System.Collections.Generic;
using UnityEngine;

namespace Bundles
{
    /// <summary>
    /// Registry of the downloaded asset bundles, looked up by the type of content they hold.
    /// </summary>
    public static class AssetBundleDatabase
    {
        /// <summary>
        /// Raised when the set of bundles has changed.
        /// </summary>
        public static event GenericEventHandler OnUpdated;

        /// <summary>
        /// Whether the database has finished loading; nothing in this build loads it.
        /// </summary>
        public static bool Loaded { get; private set; }

        public static List<AssetBundleDescriptor> GetDescriptorsByType(AssetBundleType type)
        {
            throw new System.NotImplementedException();
        }

        public static AssetBundle GetBundleByDescriptor(AssetBundleDescriptor descriptor)
        {
            throw new System.NotImplementedException();
        }
    }
}
