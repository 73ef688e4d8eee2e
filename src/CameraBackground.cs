/*
 * Cross-fades the camera background between sprite renderers using sorting order and alpha. The
 * sprite being replaced is kept in front and faded to transparent with an iTween value tween,
 * revealing the new sprite behind it; when the fade ends the new sprite takes the front order and
 * the old one drops further back, restored to full opacity.
 */
using UnityEngine;

public class CameraBackground : MonoBehaviour
{
    private static CameraBackground instance;
    public static CameraBackground Instance
    {
        get
        {
            // Found lazily in the scene on first use and cached; stays null if none exists.
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType(typeof(CameraBackground)) as CameraBackground;
            }
            return instance;
        }
    }

    SpriteRenderer oldSprite;
    SpriteRenderer currentSprite;
    public SpriteRenderer defaultSprite;
    public float fadeDuration = 1f;
    public iTween.EaseType easeType = iTween.EaseType.easeInOutQuad;
    
    void Awake()
    {
        Reset();
    }

    public void Reset()
    {
        currentSprite = defaultSprite;

        defaultSprite.color = Color.white;
        // -1000 is the front background order; other sprites are pushed to -1001 or -1002 behind
        // it.
        defaultSprite.sortingOrder = -1000;
    }

    public void SwitchTo(SpriteRenderer sprite)
    {
        if (sprite == null || currentSprite == sprite)
        {
            return;
        }

        // With no current sprite there is nothing to fade, so the new one is shown at once.
        if (currentSprite == null)
        {
            currentSprite = sprite;
            currentSprite.sortingOrder = -1000;
            return;
        }
        if (oldSprite == null && currentSprite == sprite)
        {
            return;
        }

        // Stops the previous fade so its updates don't write to the sprite about to become
        // oldSprite, and finishes it, so the sprite it was fading out is opaque at the back.
        iTween.Stop(this.gameObject);
        if (oldSprite != null)
        {
            OnColorComplete();
        }

        oldSprite = currentSprite;
        currentSprite = sprite;
        oldSprite.sortingOrder = -1000;
        // The incoming sprite sits just behind the outgoing one until the fade ends.
        currentSprite.sortingOrder = -1001;

        Color oldColor = oldSprite.color;
        oldColor.a = 0f;
        iTween.ValueTo(this.gameObject, iTween.Hash("from", oldSprite.color, "to", oldColor, "time", fadeDuration, "easetype", easeType, "onupdatetarget", this.gameObject, "onupdate", "OnColorUpdate", "oncompletetarget", this.gameObject, "oncomplete", "OnColorComplete"));
    }

    void OnColorUpdate(Color updateColor)
    {
        oldSprite.color = updateColor;
    }

    void OnColorComplete()
    {
        currentSprite.sortingOrder = -1000;
        // Put back to opaque at the rear so it shows fully if switched to again.
        oldSprite.sortingOrder = -1002;

        Color oldColor = oldSprite.color;
        oldColor.a = 1f;
        oldSprite.color = oldColor;

        oldSprite = null;
    }
}
