/*
 * Remote power. Activation plays a sound, shows the "PowerUp" animation and sets UsingWatch. A
 * completed rewind consumes the item and deactivates the power, and a respawn deactivates it
 * without consuming. Removal unhooks both handlers and unblocks jump input.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Ability/Remote")]
public sealed class RemotePower : Power
{
	protected override void ApplyEffect()
    {
        Audio.AudioManager.Play(AudioTag.SFX_PowerActivated);

        MainCharacter.Instance.ChangeAnimationTexture("PowerUp");

        MainCharacter.Instance.UsingWatch = true;
        MainCharacter.Instance.OnRewindCompleted += OnRemoteUsed;
        MainCharacter.Instance.OnSpawned += Deactivate;
    }

    public void OnRemoteUsed()
    {
        ConfirmItemUsage();
        Deactivate();
    }

    protected override void RemoveEffect()
    {
        MainCharacter.Instance.OnRewindCompleted -= OnRemoteUsed;
        MainCharacter.Instance.OnSpawned -= Deactivate;

        CharacterInput.Instance.BlockJumpInput(false);
    }
}
