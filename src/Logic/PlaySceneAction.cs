/*
 * Starts a Stage scene on the first Play unless it is already playing, then resolves once the
 * scene reports Resolved or Stop; with no scene set it resolves immediately.
 */
using UnityEngine;

using Inspector;
using Stage;

namespace Logic
{
	[Descriptor(Name = "Play Scene")]
	[AdvancedInspector]
    [AddComponentMenu("")]
	public class PlaySceneAction : LogicAction
	{
		[Inspect, SerializeField]
		private Stage.Stage scene;

		private bool playing;

		public override bool Play()
		{
			if(scene == null)
				return true;

			if(!playing)
			{
				if(scene.State != SceneState.Play)
					scene.Play();

				playing = true;
			}
			
			return scene.State == SceneState.Resolved || scene.State == SceneState.Stop;
		}
	}
}
