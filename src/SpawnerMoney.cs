/*
 * Spawner that adds magnet speed and money amount as settings.
 */
using UnityEngine;

public class SpawnerMoney : Spawner
{
    public float magnetSpeed = 0.0f;
    public int amount = 0;
}
