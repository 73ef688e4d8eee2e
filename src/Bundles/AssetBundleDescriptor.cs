namespace Bundles
{
    /// <summary>
    /// Describes one asset bundle known to AssetBundleDatabase: the type of content it holds, where
    /// it is downloaded from (a url starting with "/" is on WebService's server) and its version.
    /// </summary>
    public class AssetBundleDescriptor
    {
        public AssetBundleType type;
        public string url;
        public int version;
    }
}
