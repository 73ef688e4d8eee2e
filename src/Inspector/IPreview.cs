/*
 * Contract exposing an array of Unity objects as a preview.
 */
using UnityEngine;

namespace Inspector
{
    public interface IPreview
    {
        Object[] Preview { get; }
    }
}
