/*
 * Tesla island that electrocutes the character standing on it when, while active, its animator
 * frame leaves a safe window. A mouse press over its child MouseInputEvent starts a cycle:
 * Stopping plays a stop sound and animation, Inactive lasts ten seconds, Warning plays a restart
 * animation, then Active again, each animation's completion callback driving the next state. While
 * the character is on the island its scale is squashed to 0.8 wide, set one frame after landing
 * and undone one frame after leaving. wasElectrocuted allows one electrocution until a rewind
 * completes.
 */
using UnityEngine;
using System.Collections;
using Audio;

public class IslandTesla : Island
{
    private SpriteSheetAnimator fxAnimator;

    private bool wasElectrocuted;

    public int minSafeSprite = 18;
    public int maxSafeSprite = 43;

    /// <summary>
    /// Starts as Active, the first enum member, without passing through SetState.
    /// </summary>
    TeslaState state;

    MouseInputEvent inputEvent;

    [SerializeField]
    private GameObject loopAudio;

    protected override void Start()
    {
        base.Start();

        fxAnimator = GetComponent<SpriteSheetAnimator>();

        MainCharacter.Instance.OnRewindCompleted += OnRewindComplete;

        inputEvent = GetComponentInChildren<MouseInputEvent>();
        inputEvent.OnOver += OnMouseOverCollider;
    }

    void OnDestroy()
    {
        if (MainCharacter.Instance != null)
        {
            MainCharacter.Instance.OnRewindCompleted -= OnRewindComplete;
        }

        if (inputEvent != null)
        {
            inputEvent.OnOver -= OnMouseOverCollider;
        }
    }

    bool hasSetOnThisIsland;
    void Update()
    {
        if (hasSetOnThisIsland)
        {
            // The squash is rewritten every frame so it holds for the whole stay.
            MainCharacter.Instance.transform.localScale = new Vector3(0.8f, 1f, 1f);
        }

        if (IsOnThisIsland() && state == TeslaState.Active)
        {
            int currentSprite = fxAnimator.GetCurrentFrame();

            // With the defaults 18 and 43, frames 19 through 44 are safe.
            if (currentSprite < minSafeSprite + 1 || currentSprite > maxSafeSprite + 1)
            {
                if (!wasElectrocuted)
                {
                    wasElectrocuted = true;
                    MainCharacter.Instance.Electrocute();

                    // Marking the character off the island stops this check and, unless
                    // RewindOnLanding is set, restores its scale a frame later.
                    SetOnThisIsland(false, false);
                }
            }
        }

    }

    public void OnMouseOverCollider()
    {
        // Only the press frame counts, not a held button; a tesla already stopping or stopped
        // keeps its one pause.
        if (Input.GetMouseButtonDown(0) && state != TeslaState.Stopping && state != TeslaState.Inactive)
        {
            SetState(TeslaState.Stopping);
        }
    }
    void OnRewindComplete()
    {
        // Clearing the flag after a rewind lets the tesla electrocute again.
        wasElectrocuted = false;
    }

    void SetState(TeslaState state) 
    {
        this.state = state;
        switch (state)
        {
            case TeslaState.Active:
                loopAudio.SetActive(true);
                fxAnimator.ChangeTexture("Active");
                break;

            case TeslaState.Stopping:
                loopAudio.SetActive(false);
                AudioManager.Play(AudioTag.SFX_TeslaStop);
                // The completion callback chains to Inactive; its string argument is not used.
                fxAnimator.ChangeTexture("Stopping", (string animationOver) =>
                {
                    SetState(TeslaState.Inactive);
                });
                break;

            case TeslaState.Inactive:
                fxAnimator.ChangeTexture("Inactive");
                // Ten seconds after going Inactive the tesla moves to Warning.
                StartCoroutine(ChangeToWarningStateIn(10f));
                break;

            case TeslaState.Warning:
                AudioManager.Play(AudioTag.SFX_TeslaRestart);
                fxAnimator.ChangeTexture("Warning", (string animationOver) =>
                {
                    // Warning ends in Active, which turns the loop audio back on and re-enables
                    // the danger check.
                    SetState(TeslaState.Active);
                });
                break;
        }
    }

    public override void SetOnThisIsland(bool state, bool rewindOnIsland)
    {
        base.SetOnThisIsland(state);

        // During a rewind on landing the scale coroutine is skipped, so hasSetOnThisIsland keeps
        // its previous value.
        if(!MainCharacter.Instance.RewindOnLanding)
        StartCoroutine(SetScale(state));
    }

    System.Collections.IEnumerator SetScale(bool state)
    {
        // The one-frame delay sets the squash flag after landing has been processed.
        yield return null;

        hasSetOnThisIsland = state;
        Debug.Log("SetScale" + state);
        if (!state)
        {
            MainCharacter.Instance.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    public bool IsSafe()
    {
        // Stopping, Inactive and Warning all count as safe.
        return state != TeslaState.Active;
    }

    IEnumerator ChangeToWarningStateIn(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        SetState(TeslaState.Warning);
    }

    enum TeslaState
    {
        Active,
        Stopping,
        Inactive,
        Warning,
    }
}
