using Logic;
using System.Collections.Generic;
using UnityEngine;

namespace Stage
{
	[Inspector.AdvancedInspector]
	/// <summary>
	/// Define a scene actor.
	/// </summary>
	public class StageActor : ComponentMonoBehaviour
	{
		/// <summary>
		/// Defines the height.
		/// </summary>
		public const float HEIGHT = 18;
		public const float LENGTH = 128;

		/// <summary>
		/// The scene container.
		/// </summary>
		public Stage scene;
		
		/// <summary>
		/// Logic actor.
		/// </summary>
		[Inspector.Inspect]
		[Inspector.CreateDerived]
		public LogicActor actor;

		/// <summary>
		/// Owner tracks.
		/// </summary>
		[Inspector.Collection(0, false)]
		[Inspector.Inspect(Inspector.InspectorLevel.Debug)]
		[Inspector.NoPicker]
		public List<StageTrack> tracks = new List<StageTrack>();

		/// <summary>
		/// If true the actor is visible.
		/// </summary>
		public bool open = true;

		public int TrackCount
		{
			get
			{
				// Closed actors count as one row; open ones add a row per track, e.g. 3 tracks
				// open gives 4.
				return open ? tracks.Count + 1 : 1;
			}
		}

		/// <summary>
		/// Enable actor.
		/// </summary>
		public void Enable()
		{
			if(actor != null)
			{
				actor.Enable();
			}
		}

		/// <summary>
		/// Disable actor.
		/// </summary>
		public void Disable()
		{
			if(actor != null)
			{
				actor.Disable();
			}
		}

		/// <summary>
		/// Instance.
		/// </summary>
		/// <value>The instance.</value>
		public GameObject Instance
		{
			// Throws if actor is null, unlike Enable and Disable, which check for it.
			get { return actor.Instance; }
			set { actor.Instance = value; }
		}

		public override string ToString()
		{
			if(!string.IsNullOrEmpty(name))
				return name;
			return string.Empty;
		}
	}
}
