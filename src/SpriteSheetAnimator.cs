using System;
using UnityEngine;

/// <summary>
/// Plays named sprite-sheet animations ("textures") on its object, frame by frame.
/// </summary>
public class SpriteSheetAnimator : MonoBehaviour
{
    /// <summary>
    /// Switches to the named animation; onAnimationOver, when given, gets its name once it ends.
    /// </summary>
    public void ChangeTexture(string animationName, Action<string> onAnimationOver = null)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Name of the animation playing.
    /// </summary>
    public string GetTexture()
    {
        throw new System.NotImplementedException();
    }

    public int GetCurrentFrame()
    {
        throw new System.NotImplementedException();
    }
}
