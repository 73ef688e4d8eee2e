/*
 * Kills the character while it stands on this island and the animator's current frame is outside
 * the safe window.
 */
using UnityEngine;

public class IslandCubeDog : Island
{
    private SpriteSheetAnimator fxAnimator;

    public int minSafeSprite = 30;
    public int maxSafeSprite = 140;

    protected override void Start()
    {
        base.Start();

        fxAnimator = GetComponent<SpriteSheetAnimator>();
    }

    void Update()
    {
        if (IsOnThisIsland())
        {
            int currentSprite = fxAnimator.GetCurrentFrame();

            // With the defaults 30 and 140, frames 31 through 141 are safe; frame 30 or 142 calls
            // Die(true), and it is called again each frame the condition holds.
            if (currentSprite < minSafeSprite + 1 || currentSprite > maxSafeSprite + 1)
            {
                MainCharacter.Instance.Die(true);
            }
        }
    }
}
