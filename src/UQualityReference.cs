using System;
using System.Collections.Generic;

/// <summary>
/// Asset reference that has one variant per quality category, with a default for categories that
/// have none. Subclasses supply the references from their serialized data.
/// </summary>
[Serializable]
public abstract class UQualityReference<T> where T : UnityEngine.Object
{
    /// <summary>
    /// Cache of the references by category, filled by the subclass on first use.
    /// </summary>
    protected Dictionary<QualityManager.Category, UWeakReference<T>> references;

    protected abstract UWeakReference<T> DefaultReference { get; }

    protected abstract Dictionary<QualityManager.Category, UWeakReference<T>> References { get; }
}
