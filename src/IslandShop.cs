/*
 * Opens the in-game shop prompt on landing, then passes on to the base with rewind forced to
 * false.
 */
using UnityEngine;
using UI;

public class IslandShop : Island
{
	public override void SetOnThisIsland(bool state, bool rewindOnIsland)
	{
        if (state)
        {
            UIManager.ShowView<ShopIngamePrompt>(ViewLayers.Prompt);
        }

        base.SetOnThisIsland(state, false);
    }
}
