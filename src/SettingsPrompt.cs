/*
 * Settings prompt. Start sets both toggles from the audio manager's current music and sound state,
 * then adds listeners so later toggle events call ToggleMusic and ToggleSound, which pass the new
 * state to the audio manager.
 */
using Audio;
using UI;
using UnityEngine;

public class SettingsPrompt : View
{
    [SerializeField]
    private UToggleButton musicToggle;

    [SerializeField]
    private UToggleButton sfxToggle;

    void Start()
    {
        musicToggle.overrideDefaultState = Manager<AudioManager>.Instance.GetMusicState();
        sfxToggle.overrideDefaultState = Manager<AudioManager>.Instance.GetSoundState();

        musicToggle.toggleEvent.AddListener(ToggleMusic);
        sfxToggle.toggleEvent.AddListener(ToggleSound);
    }

    public void ToggleMusic(bool toggle)
    {
        Manager<AudioManager>.Instance.ToggleMusic(toggle);
    }

    public void ToggleSound(bool toggle)
    {
        Manager<AudioManager>.Instance.ToggleSound(toggle);
    }

    public override void Back()
    {
        base.Back();
        UIManager.CloseView(this);
    }
}
