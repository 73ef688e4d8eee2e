/*
 * Game-over prompt. On start it plays the game-over sound, calls TimeManager.SetTarget, and locks
 * game sounds under its type name until its own close event unlocks them. Back closes it and then
 * quits to the main menu.
 */
using Audio;
using UI;

public class ResultPromptFail : View
{
    void Start()
    {
        AudioManager.Play(AudioTag.SFX_GameOver, true);
        TimeManager.SetTarget(0f, 0.5f);

        Manager<AudioManager>.Instance.LockGameSounds(GetType().ToString());
        UIManager.OnClosedView += OnScreenClosed;
    }

    private void OnScreenClosed(IView screen, IViewInfo viewInfo)
    {
        if (screen == this)
        {
            UIManager.OnClosedView -= OnScreenClosed;
            Manager<AudioManager>.Instance.UnlockGameSounds(GetType().ToString());
        }
    }

    public void Home()
    {
        Manager<GameManager>.Instance.QuitToMainMenu();
    }

    public void Retry()
    {
        AudioManager.Play(AudioTag.MUSIC_Game, true);
        GameManager.RestartLevel();
    }

    public override void Back()
    {
        base.Back();
        UIManager.CloseView(this);
        Home();
    }
}
