/*
 * Level-complete prompt. Start logs the saved citizens, unlocks collected citizens, and on the
 * first win marks the tutorial complete, loads items and swaps the retry image for the continue
 * texture. It then marks every inventory item's power as available and locks game sounds until
 * this view's own close event. The buttons quit to the main menu, restart the level or open the
 * yearbook.
 */
using Audio;
using UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ResultPromptWin : View
{
    [SerializeField]
    private RawImage retryRawImage;

    [SerializeField]
    private Texture continueImage;

    public void Start()
    {
        Manager<AchievementManager>.Instance.LogCitizenSaved(ScoreManager.Citizen);
        Manager<CitizenManager>.Instance.UnlockCollectedCitizens();

        if (!MainCharacter.Instance.IsTutorialComplete)
        {
            Manager<InventoryManager>.Instance.LoadItems();
            MainCharacter.Instance.IsTutorialComplete = true;
            retryRawImage.texture = continueImage;
        }

        // Runs after every win, not only the first, so every item's power is set available each
        // time.
        for (int i = 0; i < InventoryManager.AllItems.Length; i++)
        {
            InventoryManager.AllItems[i].Power.IsAvailable = true;
        }

        AudioManager.Play(AudioTag.SFX_LevelCompleted);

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
        GameManager.RestartLevel();
    }

    public void Yearbook()
    {
        Manager<GameManager>.Instance.QuitToYearbook();
    }

    public override void Back()
    {
        base.Back();
        UIManager.CloseView(this);
        Home();
    }
}
