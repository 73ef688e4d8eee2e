using System;
using System.Collections.Generic;
using UnityEngine;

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

    /// <summary>
    /// The variant of the quality level in use, or the default when that category has none. The
    /// level is read from QualitySettings, whose index is the category's value (see QualityManager).
    /// </summary>
    public UWeakReference<T> Reference
    {
        get
        {
            QualityManager.Category category = (QualityManager.Category)QualitySettings.GetQualityLevel();
            UWeakReference<T> reference;
            if (References != null && References.TryGetValue(category, out reference) && reference != null)
                return reference;
            return DefaultReference;
        }
    }

    public static implicit operator T(UQualityReference<T> reference)
    {
        return reference == null ? null : (T)reference.Reference;
    }
}
