using System;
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
    /// The referenced asset, loaded on first use.
    /// </summary>
    public T Object
    {
        get { throw new System.NotImplementedException(); }
    }

    public static implicit operator T(UWeakReference<T> reference)
    {
        return reference == null ? null : reference.Object;
    }
}
