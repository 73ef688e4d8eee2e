/*
 * Checkpoint island: shows its "Activated" effect when its spawner was already visited, and on
 * each SetOnThisIsland call switches to that effect, plays the activation sound on landing and
 * registers itself as the respawn island.
 */
using UnityEngine;

public class IslandCheckpoint : Island
{
	private static Module checkpointSaved = null;

    private SpriteSheetAnimator fxAnimator;

    public Transform starterPoint;

    protected override void Start()
    {
        base.Start();

        fxAnimator = GetComponent<SpriteSheetAnimator>();

        if (fxAnimator != null && islandSpawner.AlreadyVisited())
        {
            fxAnimator.ChangeTexture("Activated");
        }
    }

    public override void SetOnThisIsland(bool state, bool rewindOnIsland = false)
    {
        // The base receives its default rewind value of false, whatever rewindOnIsland holds.
        base.SetOnThisIsland(state);

        if (fxAnimator != null)
        {
            fxAnimator.ChangeTexture("Activated");
            if (state)
            {
                Audio.AudioManager.Play(AudioTag.SFX_CheckpointActivated);
            }
        }

        // This registration runs on leaving as well as on landing.
        RespawnManager.Instance.SetRespawnIsland(islandSpawner.GetModuleData(), this);
    }
}
