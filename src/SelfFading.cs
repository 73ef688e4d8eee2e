using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On an island spawner: fades the island and its decorations depending on whether the character
/// is on it.
/// </summary>
public class SelfFading : MonoBehaviour
{
    /// <summary>
    /// Seconds from the landing until the island is gone.
    /// </summary>
    [SerializeField]
    private float fadeDuration = 1.5f;

    private List<SpriteRenderer> decorations = new List<SpriteRenderer>();
    private bool onThisIsland;
    private Coroutine fading;

    void Start()
    {
        // A respawn or a rewind brings the character back before the island, so the island comes
        // back too.
        MainCharacter.Instance.OnRespawn += Restore;
        MainCharacter.Instance.OnRewindCompleted += Restore;
    }

    void OnDestroy()
    {
        if (MainCharacter.Instance != null)
        {
            MainCharacter.Instance.OnRespawn -= Restore;
            MainCharacter.Instance.OnRewindCompleted -= Restore;
        }
    }

    public void SetDecorations(List<SpriteRenderer> decorations)
    {
        this.decorations = decorations;
    }

    /// <summary>
    /// Landing starts the fade; leaving does not stop it.
    /// </summary>
    public void SetOnThisIsland(bool state)
    {
        onThisIsland = state;
        if (state && fading == null)
        {
            fading = StartCoroutine(FadeOut());
        }
    }

    IEnumerator FadeOut()
    {
        for (float time = 0f; time < fadeDuration; time += Time.deltaTime)
        {
            SetAlpha(1f - time / fadeDuration);
            yield return null;
        }
        SetAlpha(0f);
        SetSolid(false);

        // Nothing holds the character any more: it drops below the island.
        if (onThisIsland && !MainCharacter.Instance.Dead)
        {
            MainCharacter.Instance.Jump(GetIsland().transform.up, 1f);
        }
    }

    void Restore()
    {
        if (fading != null)
        {
            StopCoroutine(fading);
            fading = null;
        }
        SetAlpha(1f);
        SetSolid(true);
    }

    GameObject GetIsland()
    {
        return GetComponent<Spawner>().instance;
    }

    void SetAlpha(float alpha)
    {
        GameObject island = GetIsland();
        if (island == null)
        {
            return;
        }
        List<SpriteRenderer> renderers = new List<SpriteRenderer>(decorations);
        renderers.Add(island.GetComponent<SpriteRenderer>());
        foreach (SpriteRenderer renderer in renderers)
        {
            if (renderer != null)
            {
                Color color = renderer.color;
                color.a = alpha;
                renderer.color = color;
            }
        }
    }

    void SetSolid(bool state)
    {
        GameObject island = GetIsland();
        if (island == null)
        {
            return;
        }
        foreach (Collider2D islandCollider in island.GetComponentsInChildren<Collider2D>())
        {
            islandCollider.enabled = state;
        }
    }
}
