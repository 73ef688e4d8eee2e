/*
 * Abstract ScriptableObject that holds a power's designer settings (where it may be used, cancel
 * permission, near-death persistence and duration) and the lifecycle methods that Power and its
 * subclasses implement.
 */
using UnityEngine;

public abstract class PowerScript : ScriptableObject
{
    #region Abilities

    [SerializeField]
    public bool availableOnGround;
    [SerializeField]
    public bool availableInMidAir;

    [Inspector.Inspect]
    [SerializeField]
    protected bool canBeCanceled;

    [SerializeField]
    public bool persistOnNearDeath;

    /// <summary>
    /// Seconds, and a value of zero or less makes the effect untimed in Power.
    /// </summary>
    [SerializeField]
    public float duration;

    #endregion

    public abstract void Initialize();
    public abstract void Deinitialize();

    protected abstract void OnJump();
    protected abstract void OnLand(object sender);
    protected abstract void ApplyEffect();
    protected abstract void RemoveEffect();
    protected abstract void ManualUpdate();
    public abstract void Activate();
    public abstract void Cancel();
    public abstract void Deactivate();
}
