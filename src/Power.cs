/*
 * Base for item powers, adding runtime state and events to the PowerScript settings. Activate runs
 * ApplyEffect inside a coroutine hosted on the character. With a positive duration it confirms
 * usage, calls ManualUpdate every frame until time runs out, then calls RemoveEffect and
 * OnFinished. With zero duration the effect stays until Deactivate or Cancel. InUse follows
 * handlers that Initialize attaches once to OnActivated and OnFinished, and availability switches
 * between the ground and mid-air flags on jumps and landings.
 */
using UnityEngine;
using System.Collections;
using Inspector;

public abstract class Power : PowerScript
{
    #region Fields

    [System.NonSerialized]
    [Inspect]
    private bool inUse;

    [System.NonSerialized]
    [Inspect]
    private bool isAvailable = true;

    /// <summary>
    /// Set on activation only when canBeCanceled is true, and cleared by Deactivate, Cancel and
    /// subclasses.
    /// </summary>
    [System.NonSerialized]
    protected bool isCancelable;

    /// <summary>
    /// This power's own running coroutine, which Deactivate and Cancel stop.
    /// </summary>
    [System.NonSerialized]
    private Coroutine effect;

    /// <summary>
    /// Keeps the InUse handlers from being added again when Initialize runs more than once.
    /// </summary>
    [System.NonSerialized]
    private bool hasBeenInitializedOnce;

    #endregion

    #region Events

    public event GenericEventHandler OnAvailabilityChanged;
    public event GenericEventHandler OnCanceled;
    public event GenericEventHandler OnItemUsageConfirmed;
    public event SenderEventHandler OnActivated;
    public event SenderEventHandler OnFinished;

    #endregion

    #region Properties

    public bool IsAvailable
    {
        get
        {
            return isAvailable;
        }
        // Unlike InUse, this setter raises the event even when the value does not change.
        set
        {
            isAvailable = value;

            if (OnAvailabilityChanged != null)
            {
                OnAvailabilityChanged();
            }
        }
    }

    public bool InUse
    {
        get
        {
            return inUse;
        }
        set
        {
            bool inUseChanged = !(inUse == value);

            inUse = value;

            if (inUseChanged && OnAvailabilityChanged != null)
            {
                OnAvailabilityChanged();
            }
        }
    }

    public bool IsCancelable
    {
        get { return isCancelable; }
    }

    #endregion

    protected override void ManualUpdate()
    {}

    public override void Activate()
    {
        // The coroutine runs on the character, so Cancel and Deactivate stop it there, and they
        // skip the stop when the character is gone.
        effect = MainCharacter.Instance.StartCoroutine(ActivationCoroutine());
    }

    IEnumerator ActivationCoroutine()
    {
        ApplyEffect();

        if (canBeCanceled)
        {
            isCancelable = true;
        }

        if (OnActivated != null)
        {
            OnActivated(this);
        }

        float timer = duration;

        if (timer > 0)
        {
            // Only timed powers confirm usage here, while untimed ones call ConfirmItemUsage from
            // their own handlers.
            ConfirmItemUsage();

            while (timer > 0)
            {
                // For example, a duration of 5 at 60 fps lasts about 300 frames.
                timer -= Time.deltaTime;
                ManualUpdate();
                yield return null;
            }

            RemoveEffect();

            if (OnFinished != null)
            {
                OnFinished(this);
            }
        }
    }

    public override void Cancel()
    {
        if (!isCancelable) { return; }

        // Listeners are told before the coroutine stops and RemoveEffect runs.
        if (OnCanceled != null)
        {
            OnCanceled();
        }

        if (effect != null && MainCharacter.Instance != null)
        {
            MainCharacter.Instance.StopCoroutine(effect);
        }

        // Cancel clears InUse directly and does not raise OnFinished.
        RemoveEffect();
        InUse = false;
        isCancelable = false;
    }

    protected void ConfirmItemUsage()
    {
        if (OnItemUsageConfirmed != null)
        {
            OnItemUsageConfirmed();
        }
    }

    public override void Deactivate()
    {
        // Later calls do nothing once OnFinished has cleared InUse through the handler added in
        // Initialize.
        if (!InUse) { return; }

        if (effect != null && MainCharacter.Instance != null)
        {
            MainCharacter.Instance.StopCoroutine(effect);
        }

        isCancelable = false;
        RemoveEffect();

        if (OnFinished != null)
        {
            OnFinished(this);
        }
    }

    #region Init/DeInit

    public override void Deinitialize()
    {
        GameManager.OnLevelFlushed -= Deactivate;

        if (MainCharacter.Instance != null)
        {
            MainCharacter.Instance.OnSpawned -= OnSpawned;

            if (availableInMidAir)
            {
                MainCharacter.Instance.OnJumping -= OnJump;
            }

            if (availableOnGround)
            {
                MainCharacter.Instance.OnLanding -= OnLand;
            }
        }
    }

    public override void Initialize()
    {
        GameManager.OnLevelFlushed += Deactivate;
        MainCharacter.Instance.OnSpawned += OnSpawned;

        if (!hasBeenInitializedOnce)
        {
            hasBeenInitializedOnce = true;

            OnActivated += x =>
            {
                InUse = true;
            };

            OnFinished += x =>
            {
                InUse = false;
            };
        }

        MainCharacter.Instance.OnJumping += OnJump;
        MainCharacter.Instance.OnLanding += OnLand;

        // Availability is set right away when the character starts on the ground.
        if (!MainCharacter.Instance.Jumping)
        {
            OnLand(MainCharacter.Instance.CurrentIsland);
        }
    }

    private void OnSpawned()
    {
        OnLand(null);
    }

    #endregion

    /// <summary>
    /// Switches availability to the mid-air flag, raising the event only when the value changes.
    /// </summary>
    protected override void OnJump()
    {
        if (isAvailable != availableInMidAir)
        {
            isAvailable = availableInMidAir;

            if (OnAvailabilityChanged != null)
            {
                OnAvailabilityChanged();
            }
        }
    }

    /// <summary>
    /// Switches availability to the ground flag in the same way, and the sender is ignored.
    /// </summary>
    protected override void OnLand(object sender)
    {
        if (isAvailable != availableOnGround)
        {
            isAvailable = availableOnGround;

            if (OnAvailabilityChanged != null)
            {
                OnAvailabilityChanged();
            }
        }
    }
}
