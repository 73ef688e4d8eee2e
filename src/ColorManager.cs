using UnityEngine;

/// <summary>
/// Shared UI colour settings.
/// </summary>
public class ColorManager : Manager<ColorManager>
{
    /// <summary>
    /// Colour of unavailable elements.
    /// </summary>
    public Color greyedOut;

    /// <summary>
    /// Alpha of unavailable elements.
    /// </summary>
    public float alphaedValue;
}
