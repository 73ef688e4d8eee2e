/// <summary>
/// Debug switches for testing the game.
/// </summary>
public class DebugManager : Manager<DebugManager>
{
    /// <summary>
    /// When true every item counts as unlocked.
    /// </summary>
    public bool UnlockAllItems
    {
        get { throw new System.NotImplementedException(); }
    }
}
