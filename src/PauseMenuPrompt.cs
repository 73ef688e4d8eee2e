/*
 * Pause menu shown over gameplay. Start pauses time, sets the music and sound toggles from the
 * audio manager's current state, shows retry only once the tutorial is complete, and locks game
 * sounds under this type's name. Home, Retry, Resume and Back all go through UnpauseOnClosed,
 * which registers a one-shot handler on UIManager.OnClosedView; pause and the sound lock are only
 * undone when this view actually closes. Help hides this prompt's children while HowToPrompt is
 * loaded and shows them again when a view closes.
 */
using Audio;
using UI;
using UnityEngine;

public class PauseMenuPrompt : View
{

    [SerializeField]
    private UToggleButton musicToggle;

    [SerializeField]
    private UToggleButton sfxToggle;

    [SerializeField]
    private GameObject retryButton;


    // Use this for initialization
    void Start()
    {
        TimeManager.Pause = true;
        musicToggle.overrideDefaultState = Manager<AudioManager>.Instance.GetMusicState();
        sfxToggle.overrideDefaultState = Manager<AudioManager>.Instance.GetSoundState();
        retryButton.SetActive(MainCharacter.Instance.IsTutorialComplete);

        // The key is the type name, the same string UnpauseOnClosedEvent passes to
        // UnlockGameSounds, so the lock and unlock pair up.
        Manager<AudioManager>.Instance.LockGameSounds(GetType().ToString());
    }

    /// <summary>
    /// Both handlers are registered before ShowView so they are in place when the how-to prompt
    /// loads and later closes.
    /// </summary>
    public void Help()
    {
        ShowOnHowToPlayClosed();
        HideOnHowToPlayLoaded();
        UIManager.ShowView<HowToPrompt>(ViewLayers.Prompt);
    }

    public void Home()
    {
        UnpauseOnClosed();
        Manager<GameManager>.Instance.QuitToMainMenu();
    }

    public void Retry()
    {
        UnpauseOnClosed();
        GameManager.RestartLevel();
    }

    /// <summary>
    /// Does not close the view itself; time stays paused until something closes this prompt, as
    /// Back does.
    /// </summary>
    public void Resume()
    {
        UnpauseOnClosed();
    }

    public void ToggleMusic(bool toggle)
    {
        Manager<AudioManager>.Instance.ToggleMusic(toggle);
    }

    public void ToggleSound(bool toggle)
    {
        Manager<AudioManager>.Instance.ToggleSound(toggle);
    }

    /// <summary>
    /// Removing before adding keeps at most one subscription, even if several exit buttons run
    /// before the view closes.
    /// </summary>
    private void UnpauseOnClosed()
    {
        UIManager.OnClosedView -= UnpauseOnClosedEvent;
        UIManager.OnClosedView += UnpauseOnClosedEvent;
    }

    private void UnpauseOnClosedEvent(IView screen, IViewInfo viewInfo)
    {
        // OnClosedView is raised for every view, so only this prompt's own close unpauses and
        // unlocks.
        if (screen == this)
        {
            UIManager.OnClosedView -= UnpauseOnClosedEvent;
            Manager<AudioManager>.Instance.UnlockGameSounds(GetType().ToString());
            TimeManager.Pause = false;
        }
    }

    /// <summary>
    /// Only direct children are toggled, so the prompt's own GameObject stays active while its
    /// content is hidden.
    /// </summary>
    private void SetChildActive(bool isActive)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(isActive);
        }
    }

    private void ShowOnHowToPlayClosed()
    {
        UIManager.OnClosedView -= ShowOnHowToPlayClosedEvent;
        UIManager.OnClosedView += ShowOnHowToPlayClosedEvent;
    }

    private void ShowOnHowToPlayClosedEvent(IView screen, IViewInfo viewInfo)
    {
        // The handler unsubscribes before the type check, so it ends on the first close after Help
        // whatever its type; a different view closing first leaves the children hidden.
        UIManager.OnClosedView -= ShowOnHowToPlayClosedEvent;
        if (screen.GetType() == typeof(HowToPrompt))
        {
            SetChildActive(true);
        }
    }

    private void HideOnHowToPlayLoaded()
    {
        UIManager.OnViewLoaded -= HideOnHowToPlayLoadedEvent;
        UIManager.OnViewLoaded += HideOnHowToPlayLoadedEvent;
    }

    private void HideOnHowToPlayLoadedEvent(IView screen)
    {
        // As with the close handler, the first view loaded after Help ends this subscription,
        // whether or not it is HowToPrompt.
        UIManager.OnViewLoaded -= HideOnHowToPlayLoadedEvent;
        if (screen.GetType() == typeof(HowToPrompt))
        {
            SetChildActive(false);
        }
    }

    public override void Back()
    {
        base.Back();
        // Resume registers the unpause handler before CloseView, so this close triggers it.
        Resume();
        UIManager.CloseView(this);
    }
}
