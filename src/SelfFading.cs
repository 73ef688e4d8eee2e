using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On an island spawner: fades the island and its decorations depending on whether the character
/// is on it.
/// </summary>
public class SelfFading : MonoBehaviour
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
