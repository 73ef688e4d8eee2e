using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On an island spawner: makes the island and its decorations flash depending on whether the
/// character is on it.
/// </summary>
public class SelfFlashing : MonoBehaviour
{
    public void SetDecorations(List<SpriteRenderer> decorations)
    {
        throw new System.NotImplementedException();
    }

    public void SetOnThisIsland(bool state)
    {
        throw new System.NotImplementedException();
    }
}
