/*
 * Stores where each listed movable island starts and puts them all back there when the character
 * lands on the SpawnerIsland beside this component, and again after every rewind that follows. The
 * landing hooks the character's rewind-completed and landing-done events. A later landing-done on
 * an island whose spawner has ignoreResetMovableIslandsAfterRewind unset calls ClearAllEvents,
 * which removes those hooks and also the landing hook on this island.
 */
using UnityEngine;

[RequireComponent(typeof(SpawnerIsland))]
public class ResetMovableIslandsAfterRewind : MonoBehaviour
{
    [SerializeField]
    private SpawnerIsland[] movableIslands;

    private Vector3[] movableIslandPositions;

    private SpawnerIsland island;

    private void Start()
    {
        island = GetComponent<SpawnerIsland>();
        island.OnLanding += OnLand;

        // The stored positions line up with movableIslands by index, so both arrays must keep the
        // same order and length.
        movableIslandPositions = new Vector3[movableIslands.Length];
        for (int i = 0; i < movableIslands.Length; i++)
        {
            movableIslandPositions[i] = movableIslands[i].transform.position;
        }
    }

    private void OnDestroy()
    {
        ClearAllEvents();
    }

    public void ClearAllEvents()
    {
        if (island != null)
        {
            island.OnLanding -= OnLand;
        }

        // The character may already be gone when this runs from OnDestroy, so its events are
        // unhooked only if it still exists.
        if (MainCharacter.Instance != null)
        {
            MainCharacter.Instance.OnRewindCompleted -= OnRewind;
            MainCharacter.Instance.OnLandingDone -= OnAnyLanding;
        }
    }

    private void OnLand(bool rewindOnLanding)
    {
        // Removing each handler before adding it keeps repeated landings on this island from
        // subscribing the same handler twice.
        MainCharacter.Instance.OnLandingDone -= OnAnyLanding;
        MainCharacter.Instance.OnLandingDone += OnAnyLanding;
        MainCharacter.Instance.OnRewindCompleted -= OnRewind;
        MainCharacter.Instance.OnRewindCompleted += OnRewind;

        for (int i = 0; i < movableIslands.Length; i++)
        {
            movableIslands[i].transform.position = movableIslandPositions[i];
        }
    }

    private void OnAnyLanding()
    {
        if (!MainCharacter.Instance.CurrentIsland.islandSpawner.ignoreResetMovableIslandsAfterRewind)
        {
            ClearAllEvents();
        }
    }

    private void OnRewind()
    {
        for (int i = 0; i < movableIslands.Length; i++)
        {
            movableIslands[i].transform.position = movableIslandPositions[i];
        }

    }
}
