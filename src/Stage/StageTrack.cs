using System.Collections.Generic;

namespace Stage
{
	/// <summary>
	/// Holds one actor's row of clips on the stage timeline.
	/// </summary>
	[Inspector.AdvancedInspector]
	public class StageTrack : ComponentMonoBehaviour
	{
		/// <summary>
		/// Owner actor.
		/// </summary>
		public StageActor actor = null;
		/// <summary>
		/// Scene container.
		/// </summary>
		public Stage scene = null;
		/// <summary>
		/// Store the clips.
		/// </summary>
		[Inspector.Inspect(Inspector.InspectorLevel.Debug)]
		public List<StageClip> clips = new List<StageClip>();
		/// <summary>
		/// True when hovered.
		/// </summary>
		[System.NonSerialized]
		public bool hovered = false;

	}
}
