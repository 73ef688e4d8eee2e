/*
 * Base component for an island: Start caches its colliders, finds the SpawnerIsland on its parent
 * and, unless that spawner keeps prefab settings, copies the spawner's pull mode, force and radius
 * into the gravity zone. Landing status is kept in onThisIsland and pushed through SetOnThisIsland
 * to the spawner, the respawn manager and any SelfFlashing or SelfFading on the spawner.
 * Subclasses override Start and SetOnThisIsland and call the base version. Half a second after
 * Start, child sprites are raised in sorting order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Island : MonoBehaviour
{
    public bool overrideSortingOrder;        

    protected SpriteRenderer spriteRenderer;
    protected Collider2D collider;
    protected CircleCollider2D gravityZoneCollider;
    protected Collider2D landingZoneCollider;

    public GravityZone gravityZone;

    public Transform landing;
    public Transform respawnPoint;

    protected bool onThisIsland;

    public SpawnerIsland islandSpawner
    {
        get;
        private set;
    }

    public bool RecordRewindState
    {
        // True only when none of the five listed components exists anywhere under the parent; any
        // one of them makes it false.
        get { return transform.parent.GetComponentInChildren<RotableZone>() == null && transform.parent.GetComponentInChildren<MovableZone>() == null &&
                    transform.parent.GetComponentInChildren<SelfFading>() == null && transform.parent.GetComponentInChildren<SelfFlashing>() == null && transform.parent.GetComponentInChildren<IslandTesla>() == null; }
    }

    protected virtual void Start()
    {
        if (landing != null)
        {
            landingZoneCollider = landing.GetComponent<Collider2D>();
        }

        spriteRenderer = GetComponent<SpriteRenderer>();
        collider = GetComponent<Collider2D>();

        if (gravityZone != null)
        {
            gravityZoneCollider = gravityZone.GetComponent<CircleCollider2D>();
        }

        if (transform.parent != null)
        {
            islandSpawner = transform.parent.GetComponent<SpawnerIsland>();

            if (islandSpawner != null)
            {
                // Writing these settings needs gravityZone set and a CircleCollider2D on it, since
                // both are used without a null check here.
                if(!islandSpawner.usePrefabGravitySettings)
                {
                    gravityZone.fullyAttractPlayer = islandSpawner.fullyAttractPlayer;
                    gravityZone.attractionForce = islandSpawner.attractionForce;
                    gravityZoneCollider.radius = islandSpawner.gravityRadius;
               }
            }
            else
            {
                // A missing spawner logs an error but Start carries on with islandSpawner left
                // null.
                Debug.LogError(gameObject.name + ": Cannot be used without Spawner!", gameObject);
            }
        }
        else
        {
            Debug.LogError(gameObject.name + ": Cannot be used without Spawner!", gameObject);
        }

        StartCoroutine(ChangeDecorationSortingLayer());
    }

    public bool IsOnThisIsland()
    {
        return onThisIsland;
    }

    IEnumerator ChangeDecorationSortingLayer()
    {
        // GetComponentsInChildren includes this object's own renderer, so it also gets +2 before
        // the override check. Example: a child at order 0 ends at 2, and the island's own renderer
        // ends at 1 unless overrideSortingOrder is set.
        yield return new WaitForSeconds(0.5f);

        SpriteRenderer[] childSprites = GetComponentsInChildren<SpriteRenderer>();

        foreach (SpriteRenderer childSpriteRenderer in childSprites)
        {
            childSpriteRenderer.sortingOrder += 2;
        }

        if (!overrideSortingOrder)
        {
            spriteRenderer.sortingOrder = 1;
        }
    }

    public virtual void SetOnThisIsland(bool state, bool rewindOnLanding = false)
    {
        onThisIsland = state;
        // The spawner is looked up again in case this runs before Start has assigned it.
        if (islandSpawner == null)
        {
            islandSpawner = transform.parent.GetComponent<SpawnerIsland>();
        }
        islandSpawner.SetLandOnThisIsland(state, rewindOnLanding);
		// Only landing registers the island with RespawnManager's watch; leaving does not clear
		// it.
		if(state) 
			RespawnManager.Instance.SetWatchIsland(islandSpawner.GetModuleData(), this);

        SelfFlashing selfFalshing = islandSpawner.GetComponent<SelfFlashing>();
        if (selfFalshing != null)
        {
            selfFalshing.SetOnThisIsland(state);
        }

        SelfFading selfFading = islandSpawner.GetComponent<SelfFading>();
        if (selfFading != null)
        {
            selfFading.SetOnThisIsland(state);
        }
    }
}
