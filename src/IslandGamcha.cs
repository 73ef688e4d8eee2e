/*
 * Opens the gacha machine prompt on landing, then passes on to the base with rewind forced to
 * false.
 */
using UnityEngine;
using UI;

public class IslandGamcha : Island
{
	public override void SetOnThisIsland(bool state, bool rewindOnIsland)
	{
        if (state)
        {
            UIManager.ShowView<GachaMachinePrompt>(ViewLayers.Prompt);
        }

        base.SetOnThisIsland(state, false);
    }
}
