using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Bundles
{
    /// <summary>
    /// Registry of the downloaded asset bundles, looked up by the type of content they hold. The
    /// catalogue (Resources/Bundles/Catalogue, a JSON list of descriptors) is read when the database
    /// is first asked whether it is loaded, at start; each bundle it names is then fetched through
    /// WebService, from the device's cache when that version is already there.
    /// </summary>
    public static class AssetBundleDatabase
    {
        private const string CATALOGUE_PATH = "Bundles/Catalogue";

        /// <summary>
        /// Raised when the set of bundles has changed.
        /// </summary>
        public static event GenericEventHandler OnUpdated;

        private static bool started;
        private static bool loaded;
        private static int pending;
        private static List<AssetBundleDescriptor> descriptors = new List<AssetBundleDescriptor>();
        private static Dictionary<AssetBundleDescriptor, AssetBundle> bundles = new Dictionary<AssetBundleDescriptor, AssetBundle>();

        /// <summary>
        /// Whether every bundle of the catalogue is done, downloaded or failed; the first question
        /// starts the loading.
        /// </summary>
        public static bool Loaded
        {
            get
            {
                if (!started)
                    Load();
                return loaded;
            }
        }

        public static List<AssetBundleDescriptor> GetDescriptorsByType(AssetBundleType type)
        {
            return descriptors.FindAll(descriptor => descriptor.type == type);
        }

        /// <summary>
        /// The bundle downloaded for the descriptor; null when it could not be downloaded.
        /// </summary>
        public static AssetBundle GetBundleByDescriptor(AssetBundleDescriptor descriptor)
        {
            AssetBundle bundle;
            bundles.TryGetValue(descriptor, out bundle);
            return bundle;
        }

        private static void Load()
        {
            started = true;
            JsonMapper.RegisterImporter<string, AssetBundleType>(name => (AssetBundleType)System.Enum.Parse(typeof(AssetBundleType), name));
            descriptors = JsonMapper.ToObject<List<AssetBundleDescriptor>>(Resources.Load<TextAsset>(CATALOGUE_PATH).text);
            pending = descriptors.Count;
            foreach (AssetBundleDescriptor descriptor in descriptors)
                WebService.Call(descriptor.url, descriptor.version, BundleDownloaded, descriptor);
            if (pending == 0)
                Updated();
        }

        private static void BundleDownloaded(WebCall call)
        {
            AssetBundleDescriptor descriptor = (AssetBundleDescriptor)call.Tag;
            if (call.CheckCall())
            {
                bundles[descriptor] = call.WWW.assetBundle;
                Debug.Log("AssetBundleDatabase: " + descriptor.type + " bundle " + descriptor.url + " loaded");
            }
            else
            {
                Debug.Log("AssetBundleDatabase: " + descriptor.type + " bundle " + descriptor.url + " not loaded (" + call.WWW.error + ")");
            }
            if (--pending == 0)
                Updated();
        }

        private static void Updated()
        {
            loaded = true;
            if (OnUpdated != null)
                OnUpdated();
        }
    }
}
