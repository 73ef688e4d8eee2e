/*
 * Spawner that only adds gravity radius and attraction settings.
 */
using UnityEngine;

public class SpawnerBlackHole : Spawner
{
    public float gravityRadius = 0;
    public bool fullyAttractPlayer = false;
    public float attractionForce = 0;
}
