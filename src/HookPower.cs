/*
 * Power that spawns a Hook and ties it to the power lifecycle. Activation plays a sound, runs the
 * "PowerUp" animation followed by "GummyHand" and points the camera at the character. Landing or a
 * change of death state consumes the item and deactivates the power, and after a target is picked
 * the power can no longer be canceled. Canceling unblocks jump input, while RemoveEffect detaches
 * every handler and destroys the hook.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Ability/Hookshot")]
public sealed class HookPower : Power
{
    [SerializeField]
    private Hook hookTemplate;

    private Hook hook;

    protected override void ApplyEffect()
    {
        Audio.AudioManager.Play(AudioTag.SFX_PowerActivated);

        hook = Instantiate(hookTemplate);
        MainCharacter.Instance.ChangeAnimationTexture("PowerUp", (animationName) => OnAnimationCompleted());

        OnCanceled += OnHookCanceled;
        hook.OnTargetSelected += OnTargetSelected;

        MainCharacter.Instance.OnLanding += OnHookUsed;
        MainCharacter.Instance.OnDeathStateChanged += OnHookUsed;

        CameraManager.Instance.SetNextTarget(MainCharacter.Instance.transform);
        CameraManager.Instance.TransitionToNextTarget();
    }

    private void OnAnimationCompleted()
    {
        MainCharacter.Instance.ChangeAnimationTexture("GummyHand");
    }

    /// <summary>
    /// The parameterless overload lets the same logic serve OnDeathStateChanged, which passes no
    /// sender.
    /// </summary>
    private void OnHookUsed()
    {
        OnHookUsed(null);
    }

    private void OnHookUsed(object sender)
    {
        ConfirmItemUsage();
        Deactivate();
    }

    private void OnHookCanceled()
    {
        OnCanceled -= OnHookCanceled;
        CharacterInput.Instance.BlockJumpInput(false);
    }

    private void OnTargetSelected()
    {
        hook.OnTargetSelected -= OnTargetSelected;
        MainCharacter.Instance.AbortWalkCoroutine();
        // After a pick, Cancel returns early because this flag is cleared.
        isCancelable = false;
    }

    protected override void RemoveEffect()
    {
        MainCharacter.Instance.OnLanding -= OnHookUsed;
        MainCharacter.Instance.OnDeathStateChanged -= OnHookUsed;

        if (hook != null)
        {
            hook.OnTargetSelected -= OnTargetSelected;
            OnCanceled -= OnHookCanceled;

            hook.Destroy();
            hook = null;
        }
    }
}
