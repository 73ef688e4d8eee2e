using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays named sprite-sheet animations ("textures") on its object, frame by frame.
/// </summary>
public class SpriteSheetAnimator : MonoBehaviour
{
    [Serializable]
    public class SpriteSheetAnimation
    {
        public string name;
        public int frameCount = 1;
        public float framesPerSecond = 12f;
        public bool loop = true;
    }

    /// <summary>
    /// The animations of the sheet; the first plays from the start.
    /// </summary>
    public List<SpriteSheetAnimation> animations = new List<SpriteSheetAnimation>();

    private SpriteSheetAnimation current;
    private float time;
    private Action<string> onAnimationOver;

    void Awake()
    {
        if (current == null && animations.Count > 0)
        {
            current = animations[0];
        }
    }

    void Update()
    {
        if (current == null)
        {
            return;
        }
        time += Time.deltaTime;

        // A non-looping animation stops on its last frame and calls back once.
        if (!current.loop && onAnimationOver != null && time * current.framesPerSecond >= current.frameCount)
        {
            Action<string> callback = onAnimationOver;
            onAnimationOver = null;
            callback(current.name);
        }
    }

    /// <summary>
    /// Switches to the named animation; onAnimationOver, when given, gets its name once it ends.
    /// </summary>
    public void ChangeTexture(string animationName, Action<string> onAnimationOver = null)
    {
        current = animations.Find(a => a.name == animationName);
        if (current == null)
        {
            Debug.LogError(gameObject.name + ": no sprite-sheet animation " + animationName, gameObject);
        }
        time = 0f;
        this.onAnimationOver = onAnimationOver;
    }

    /// <summary>
    /// Name of the animation playing.
    /// </summary>
    public string GetTexture()
    {
        return current != null ? current.name : null;
    }

    public int GetCurrentFrame()
    {
        if (current == null)
        {
            return 0;
        }
        int frame = (int)(time * current.framesPerSecond);
        return current.loop ? frame % current.frameCount : Mathf.Min(frame, current.frameCount - 1);
    }
}
