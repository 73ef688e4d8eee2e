/*
 * Magic ball island: its effect shows "Off" once the spawner has been visited or the island is
 * landed on or left, and landing opens the magic ball prompt unless the HUD reports the magic ball
 * already active.
 */
using UnityEngine;
using UI;

public class IslandMagicBall : Island
{
    private SpriteSheetAnimator fxAnimator;

    protected override void Start()
    {
        base.Start();

        fxAnimator = GetComponent<SpriteSheetAnimator>();

        if (islandSpawner.AlreadyVisited())
        {
            fxAnimator.ChangeTexture("Off");
        }
    }

    public override void SetOnThisIsland(bool state, bool rewindOnIsland)
    {
        base.SetOnThisIsland(state, false);

        // The texture is only changed when it is not already "Off", so repeat calls leave the
        // current one in place.
        if (fxAnimator.GetTexture() != "Off")
        {
            fxAnimator.ChangeTexture("Off");
        }

        if (state && !HUD.Instance.IsMagicBallActivated)
        {
            UIManager.ShowView<MagicBallPrompt>(ViewLayers.Prompt);
        }
    }
}
