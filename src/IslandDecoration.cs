/*
 * Starts each decoration spawner with an ID built from the island spawner's guid and its array
 * index, then hands the resulting sprites to any SelfFlashing or SelfFading on the spawner.
 */
using UnityEngine;
using System.Collections.Generic;

public class IslandDecoration : Island
{

    public SpawnerDecoration[] decorationSpawners;

    protected override void Start()
    {
        // base.Start must run first because it assigns islandSpawner, which the IDs below read.
        base.Start();

        for (int i = 0; i < decorationSpawners.Length; i++)
        {
            // Example: a guid "abc" yields "abc-0", "abc-1" and so on, so the IDs depend on array
            // order.
            decorationSpawners[i].StartWithGUID(islandSpawner.guid + "-" + i);
        }

        SelfFlashing selfFalshing = islandSpawner.GetComponent<SelfFlashing>();
        if (selfFalshing != null)
        {
            selfFalshing.SetDecorations(GetDecorations());
        }

        SelfFading selfFading = islandSpawner.GetComponent<SelfFading>();
        if (selfFading != null)
        {
            selfFading.SetDecorations(GetDecorations());
        }
    }

    List<SpriteRenderer> GetDecorations()
    {
        List<SpriteRenderer> decorationSprites = new List<SpriteRenderer>();

        for (int i = 0; i < decorationSpawners.Length; i++)
        {
            SpriteRenderer decorationSprite = decorationSpawners[i].GetDecoration();
            // Spawners that return no decoration are skipped, so the list can be shorter than the
            // array.
            if (decorationSprite != null)
            {
                decorationSprites.Add(decorationSprite);
            }
        }

        return decorationSprites;
    }
}
