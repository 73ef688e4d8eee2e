/*
 * On start, caches the respawn point of the first Island found under the assigned spawner island.
 */
using UnityEngine;

public class TutorialCheat : MonoBehaviour
{
    [SerializeField]
    private SpawnerIsland spawnerIsland;

    [SerializeField]
    private KeyCode cheatKey;

    private Transform respawnPoint;

    [SerializeField]
    private int jumpToTutorialID = 0;

    private void Start()
    {
        respawnPoint = spawnerIsland.GetComponentInChildren<Island>().respawnPoint;
    }
}
