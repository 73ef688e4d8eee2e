using UnityEngine;

/// <summary>
/// The jetpack's hairspray effect; reports the end of its animation with its GameObject as sender.
/// </summary>
public class Spray : MonoBehaviour
{
    public event SenderEventHandler OnAnimationEnd;

    void Start()
    {
        GetComponent<SpriteSheetAnimator>().ChangeTexture("Spray", animationName =>
        {
            if (OnAnimationEnd != null)
            {
                OnAnimationEnd(gameObject);
            }
        });
    }
}
