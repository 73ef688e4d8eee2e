using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On an island spawner: makes the island and its decorations flash depending on whether the
/// character is on it.
/// </summary>
public class SelfFlashing : MonoBehaviour
{
    /// <summary>
    /// Seconds the island stays shown and solid, then hidden and passable, in turn.
    /// </summary>
    [SerializeField]
    private float visibleTime = 2f;
    [SerializeField]
    private float hiddenTime = 1f;

    private List<SpriteRenderer> decorations = new List<SpriteRenderer>();
    private bool onThisIsland;
    private bool visible = true;
    private float time;

    /// <summary>
    /// Flashes while the character is not on the island; one can only land while it is shown.
    /// </summary>
    void Update()
    {
        if (onThisIsland)
        {
            return;
        }

        time += Time.deltaTime;
        float phase = visible ? visibleTime : hiddenTime;
        if (time >= phase)
        {
            time -= phase;
            SetVisible(!visible);
        }
    }

    public void SetDecorations(List<SpriteRenderer> decorations)
    {
        this.decorations = decorations;
    }

    /// <summary>
    /// The island holds still, shown, under the character; leaving starts a full shown phase.
    /// </summary>
    public void SetOnThisIsland(bool state)
    {
        onThisIsland = state;
        time = 0f;
        SetVisible(true);
    }

    void SetVisible(bool state)
    {
        visible = state;
        GameObject island = GetComponent<Spawner>().instance;
        if (island == null)
        {
            return;
        }

        SpriteRenderer islandRenderer = island.GetComponent<SpriteRenderer>();
        if (islandRenderer != null)
        {
            islandRenderer.enabled = state;
        }
        foreach (SpriteRenderer decoration in decorations)
        {
            if (decoration != null)
            {
                decoration.enabled = state;
            }
        }
        foreach (Collider2D islandCollider in island.GetComponentsInChildren<Collider2D>())
        {
            islandCollider.enabled = state;
        }
    }
}
