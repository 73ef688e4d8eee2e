/*
 * Plays the Intro state on the listed animators, one per StartAnimation call, in list order.
 * OnDestroy destroys those Animator components and empties the list.
 */
using System.Collections.Generic;

using UnityEngine;

public class StoryAnimationController : MonoBehaviour
{
    private const string INTRO_ANIMATION = "Intro";

    [SerializeField]
    private List<Animator> animations = new List<Animator>();

    /// <summary>
    /// Starts at -1 so the first pre-increment selects index 0. A call past the last entry throws;
    /// a null entry is skipped but still uses up its index.
    /// </summary>
    private int animationIndex = -1;

    private void OnDestroy()
    {
        for (int i = 0; i < animations.Count; ++i)
        {
            if (animations[i] != null)
            {
                // Destroy on an Animator removes only that component, not its GameObject.
                Destroy(animations[i]);
                animations[i] = null;
            }
        }
        animations.Clear();
    }

    public void StartAnimation()
    {
        if (animations[++animationIndex] != null)
        {
            animations[animationIndex].enabled = true;
            animations[animationIndex].Play(INTRO_ANIMATION);
        }
    }
}
