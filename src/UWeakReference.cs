using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Serializable reference to an asset that is loaded only when it is first used. Closed
/// non-generic subclasses (SpriteReference, TextureReference...) are what fields declare.
/// </summary>
[Serializable]
public class UWeakReference<T> where T : UnityEngine.Object
{
    /// <summary>
    /// When set, the asset is loaded from this downloaded bundle instead of from Resources.
    /// </summary>
    [NonSerialized]
    public AssetBundle bundle;

    /// <summary>
    /// The asset's Resources path, without extension; in a bundle, the asset is found by the last
    /// part of the path.
    /// </summary>
    [SerializeField]
    private string path = string.Empty;

    [NonSerialized]
    private T loaded;

    /// <summary>
    /// The referenced asset, loaded on first use; null when the path is empty or names nothing.
    /// </summary>
    public T Object
    {
        get
        {
            if (loaded == null && !string.IsNullOrEmpty(path))
                loaded = Load();
            return loaded;
        }
    }

    private T Load()
    {
        if (bundle == null)
            return Resources.Load<T>(path);

        string assetName = Path.GetFileName(path);
        return bundle.LoadAllAssets<T>().FirstOrDefault(asset => asset.name == assetName);
    }

    public static implicit operator T(UWeakReference<T> reference)
    {
        return reference == null ? null : reference.Object;
    }
}
