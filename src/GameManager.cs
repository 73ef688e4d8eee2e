using System;
using UI;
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

    void Awake()
    {
        // Each run plays the game music once its level is made, as the home screen plays the menu's.
        LevelGenerator.OnGenerationFinished += () => Audio.AudioManager.Play(AudioTag.MUSIC_Game, true);
    }

    /// <summary>
    /// A new run of the game scene.
    /// </summary>
    public static void RestartLevel()
    {
        Instance.FlushLevel();
        LoadingScreen.TransitionTo(MenuManager.gameScene, typeof(HUD));
    }

    public void QuitToMainMenu()
    {
        LeaveLevel(typeof(HomeScreen));
    }

    public void QuitToYearbook()
    {
        LeaveLevel(typeof(YearbookScreen));
    }

    private void LeaveLevel(Type screen)
    {
        leavingGame = true;
        FlushLevel();
        LoadingScreen.TransitionTo(MenuManager.mainScene, screen);
    }

    /// <summary>
    /// Throws the run away: its prompts, its counters and what the HUD shows of it.
    /// </summary>
    private void FlushLevel()
    {
        UIManager.CloseAllViewOfLayer(ViewLayers.Prompt);
        ScoreManager.Score = 0;
        ScoreManager.Citizen = 0;
        ScoreManager.CurrentCash = 0;
        HUD.Instance.ClearHUD();

        if (OnLevelFlushed != null)
        {
            OnLevelFlushed();
        }
    }
}
