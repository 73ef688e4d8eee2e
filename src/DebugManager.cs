using UnityEngine;

/// <summary>
/// Debug switches for testing the game.
/// </summary>
public class DebugManager : Manager<DebugManager>
{
    [SerializeField]
    private bool unlockAllItems;

    /// <summary>
    /// When true every item counts as unlocked.
    /// </summary>
    [Cheat("Unlock All Items")]
    public bool UnlockAllItems
    {
        get { return unlockAllItems; }
        set { unlockAllItems = value; }
    }
}
