/*
 * Jetpack power that arms a single mid-air boost. Activation unblocks jump input and sets
 * UsingJetPack, and the next OnJumping raised while the character is already jumping consumes the
 * item, sets HasJetPacked, spawns a spray effect and plays a sound. Landing or a change of death
 * state deactivates the power, and removal blocks jump input again. Independently,
 * ValidateQuantity runs on each jump from Initialize and activates or deactivates the power
 * depending on stock.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Ability/Jetpack")]
public sealed class JetpackPower : Power
{
    [UnityEngine.SerializeField]
    private float jetPackForce = 10;

    #region Init/DeInit

    public override void Initialize()
    {
        base.Initialize();

        if (MainCharacter.Instance != null)
        {
            // Removing before adding keeps a single subscription even when Initialize runs more
            // than once.
            MainCharacter.Instance.OnJumping -= ValidateQuantity;
            MainCharacter.Instance.OnJumping += ValidateQuantity;
        }
    }

    public override void Deinitialize()
    {
        base.Deinitialize();

        if (MainCharacter.Instance != null)
        {
            MainCharacter.Instance.OnJumping -= ValidateQuantity;
        }
    }

    #endregion

    protected override void ApplyEffect()
    {
        MainCharacter.Instance.OnJumping += JetpackJump;
        MainCharacter.Instance.OnLanding += OnLanding;
        MainCharacter.Instance.OnDeathStateChanged += Deactivate;
        CharacterInput.Instance.BlockJumpInput(false);
        MainCharacter.Instance.UsingJetPack = true;
    }

    void OnLanding(object sender)
    {
        Deactivate();
    }

    void JetpackJump()
    {
        // Only a jump raised while the character is already airborne counts as the boost.
        if (MainCharacter.Instance.Jumping)
        {
            ConfirmItemUsage();

            MainCharacter.Instance.HasJetPacked = true;
            // Unsubscribed after the first boost, so each activation gives one boost.
            MainCharacter.Instance.OnJumping -= JetpackJump;

            GameObject spray = Instantiate(MainCharacter.Instance.SprayFXPrefab, MainCharacter.Instance.transform.position, Quaternion.identity);
            spray.GetComponent<Spray>().OnAnimationEnd += OnSprayAnimationEnd;

            Audio.AudioManager.Play(AudioTag.SFX_Hairspray);
        }
    }

    /// <summary>
    /// The sender must be the spray GameObject; its handler is removed before it is destroyed.
    /// </summary>
    void OnSprayAnimationEnd(object sender)
    {
        GameObject s = sender as GameObject;

        s.GetComponent<Spray>().OnAnimationEnd -= OnSprayAnimationEnd;

        Destroy(s);
    }

    protected override void RemoveEffect()
    {
        MainCharacter.Instance.OnJumping -= this.Deactivate;
        MainCharacter.Instance.OnLanding -= OnLanding;
        MainCharacter.Instance.OnDeathStateChanged -= Deactivate;
        MainCharacter.Instance.OnJumping -= JetpackJump;

        CharacterInput.Instance.BlockJumpInput(true);
    }

    void ValidateQuantity()
    {
        // A take-off with the hairspray armed keeps it armed: activating it again would make the
        // jump in the air use two, so only the jump input that the take-off blocked is freed.
        if (InUse && !MainCharacter.Instance.Jumping)
        {
            CharacterInput.Instance.BlockJumpInput(false);
            return;
        }

        Item i = Manager<InventoryManager>.Instance.GetItem(EItem.JETPACK);

        // While UsingJetPack is set, at least two must be in stock, and otherwise at least one.
        // For example, quantity 1 activates the power when it is not in use and deactivates it
        // when it is.
        if ((MainCharacter.Instance.UsingJetPack && i.Quantity > 1) || (!MainCharacter.Instance.UsingJetPack && i.Quantity > 0))
        {
            i.Power.Activate();
        }
        else
        {
            i.Power.Deactivate();
        }
    }
}
