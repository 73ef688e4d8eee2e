using UnityEngine;

/// <summary>
/// Runs a game session: the gameplay's time scale, restarting the level and leaving it for the
/// menus.
/// </summary>
public class GameManager : Manager<GameManager>
{
    /// <summary>
    /// Layer of the colliders that catch the jump input on the character.
    /// </summary>
    public const string CHARACTER_INPUT_LAYER = "CharacterInput";

    /// <summary>
    /// Raised when the level's content is thrown away.
    /// </summary>
    public static event GenericEventHandler OnLevelFlushed;

    public GameObject GravityHudPrefab;

    [System.NonSerialized]
    public bool leavingGame;

    /// <summary>
    /// Scale of the gameplay's own motion, such as rotating islands.
    /// </summary>
    public float GameTimeScale { get; set; } = 1f;

    public static void RestartLevel()
    {
        throw new System.NotImplementedException();
    }

    public void QuitToMainMenu()
    {
        throw new System.NotImplementedException();
    }

    public void QuitToYearbook()
    {
        throw new System.NotImplementedException();
    }
}
