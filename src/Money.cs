using UnityEngine;

/// <summary>
/// A collectible coin in the level.
/// </summary>
public class Money : MonoBehaviour
{
    /// <summary>
    /// Makes the coin fly to the character, as the magnet power does.
    /// </summary>
    public void ActivateMagnet()
    {
        throw new System.NotImplementedException();
    }
}
