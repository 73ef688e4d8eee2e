/*
 * Magnet power that, on activation, plays sounds, turns on the HUD indicator, sets UsingMagnet and
 * spawns the magnet template parented to the character. ManualUpdate runs each frame of a timed
 * effect and pins the magnet to the character's position. Removal turns the HUD off, destroys the
 * magnet and unhooks death handling, guarding against a missing character.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Ability/Magnet")]
public sealed class MagnetPower : Power
{
    [UnityEngine.SerializeField]
    private GameObject magnetTemplate;

    private GameObject magnet;

    protected override void ManualUpdate()
    {
        // Null before activation and after removal.
        if (magnet != null)
        {
            magnet.transform.position = MainCharacter.Instance.transform.position;
        }
    }

    protected override void ApplyEffect()
    {
        Audio.AudioManager.Play(AudioTag.SFX_PowerActivated);
        Audio.AudioManager.Play(AudioTag.SFX_Magnet);
        HUD.Instance.SetMagnetActive(true);

        MainCharacter.Instance.ChangeAnimationTexture("PowerUp");
        MainCharacter.Instance.UsingMagnet = true;
        MainCharacter.Instance.OnDeathStateChanged += Deactivate;

        magnet = Instantiate (magnetTemplate);
        magnet.transform.SetParent (MainCharacter.Instance.transform);
        magnet.transform.position = MainCharacter.Instance.transform.position;
    }

    protected override void RemoveEffect()
    {
        HUD.Instance.SetMagnetActive(false);
        Destroy(magnet);
        magnet = null;

        if (MainCharacter.Instance != null)
        {
            MainCharacter.Instance.UsingMagnet = false;
            MainCharacter.Instance.OnDeathStateChanged -= Deactivate;
        }
    }
}
