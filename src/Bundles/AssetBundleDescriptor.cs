namespace Bundles
{
    /// <summary>
    /// Describes one asset bundle known to AssetBundleDatabase.
    /// </summary>
    public class AssetBundleDescriptor
    {
    }
}
