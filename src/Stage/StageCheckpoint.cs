using System.Collections.Generic;
using UnityEngine;

namespace Stage
{
	[Inspector.AdvancedInspector]
	public class StageCheckpoint : ComponentMonoBehaviour
	{
		public enum CheckpointState
		{
			Disabled = 0,
			Started = 1,
			Playing = 2,
			Resolved = 3,
		}
		
		/// <summary>
		/// The size.
		/// </summary>
		public const float SIZE = 10;
		
		/// <summary>
		/// Role of the node in the game.
		/// </summary>
		[SerializeField]
		private bool persistant = false;
		
		/// <summary>
		/// Position of the node on the track.
		/// </summary>
		public float position = 0;
		
		[Inspector.Inspect(Inspector.InspectorLevel.Debug)]
		[Inspector.NoPicker]
		[Inspector.Collection(0, false)]
		public List<StageClip> before = new List<StageClip>();
		[Inspector.Inspect(Inspector.InspectorLevel.Debug)]
		[Inspector.NoPicker]
		[Inspector.Collection(0, false)]
		public List<StageClip> after = new List<StageClip>();
			
		/// <summary>
		/// The scene.
		/// </summary>
		public Stage scene = null;
		[System.NonSerialized]
		private CheckpointState state = CheckpointState.Disabled;

		/// <summary>
		/// True when dragged.
		/// </summary>
		[System.NonSerialized]
		public bool dragged = false;
		/// <summary>
		/// Name of the node.
		/// </summary>
		[SerializeField]
		private string name = string.Empty;
		/// <summary>
		/// Index of the node.
		/// </summary>
		[System.NonSerialized]
		public int index = -1;

		[Inspector.Inspect]
		public string Name
		{
			get { return name; }
			set
			{
				// The stage origin is always named "Start" and ignores any other name.
				if(scene.Origin == this)
				{
					name = "Start";
					return;
				}
				name = value;
				// Naming a checkpoint makes it persistent, so named jump targets are not cleaned
				// away.
				if(name != string.Empty)
					Persistant = true;
			}
		}

		[Inspector.Descriptor(Description = "A persistant checkpoint is use for jump and will remain even if no clip is connected to it.")]
		[Inspector.Inspect]
		public bool Persistant
		{
			get { return persistant; }
			set
			{
				// The origin can never lose persistence.
				if(scene.Origin == this)
				{
					persistant = true;
					return;
				}
				persistant = value;
				if(!persistant)
				{
					// Clearing persistence also clears the name and may remove this checkpoint at
					// once if no clip links to it.
					Name = string.Empty;
					scene.CleanEmptyCheckpoint();
				}
			}
		}
			
		[Inspector.Inspect]
		public CheckpointState State { get { return state; } }

		/// <summary>
		/// Gets a value indicating whether this instance is locked.
		/// </summary>
		/// <value><c>true</c> if this instance is locked; otherwise, <c>false</c>.</value>
		public bool Blocked
		{
			get
			{
				for(int i = 0; i < before.Count; i++)
				{
					StageClip clip = before[i];
					// Blocked while any incoming clip is mid-run; clips that are resolved or
					// disabled do not block.
					if(clip.State != StageClip.ClipState.Resolved && clip.State != StageClip.ClipState.Disable)
						return true;
				}

				StageCheckpoint previous = scene.PreviousCheckpoint(this);
				// A checkpoint with no previous checkpoint is always blocked, so the first one has
				// to be started another way.
				if(previous == null)
					return true;
				if(previous != null && previous.State != CheckpointState.Resolved && previous.State != CheckpointState.Playing)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Disable this checkpoint.
		/// </summary>
		public void Disable()
		{
			for(int i = 0; i < after.Count; i++)
				after[i].Stop();
			state = CheckpointState.Disabled;
		}

		/// <summary>
		/// Enable this checkpoint.
		/// </summary>
		public void Enable()
		{
			for(int i = 0; i < after.Count; i++)
				after[i].Init();
			// State is left Disabled here; only Startup marks the checkpoint Started.
			state = CheckpointState.Disabled;
		}

		/// <summary>
		/// Start this checkpoint.
		/// </summary>
		public void Startup()
		{
			for(int i = 0; i < after.Count; i++)
			{
				StageClip clip = after[i];
				// Skips clips already started so a shared clip's delay is not reset.
				if(!clip.Started)
					clip.Enable();
			}
			state = CheckpointState.Started;
		}

		/// <summary>
		/// Stop this checkpoint execution.
		/// </summary>
		public void Stop()
		{
			for(int i = 0; i < before.Count; i++)
				before[i].Stop();
			state = CheckpointState.Disabled;
		}

		/// <summary>
		/// Run this instance.
		/// </summary>
		public void Run()
		{
			state = CheckpointState.Playing;

			bool resolved = true;
			// Resolves only when every outgoing clip has resolved; an empty list resolves at once.
			for(int i = 0; i < after.Count; i++)
			{
				StageClip clip = after[i];
				if(!clip.Resolved)
					clip.Run();
				if(!clip.Resolved)
					resolved = false;
			}
			if(resolved)
				state = CheckpointState.Resolved;
		}

		/// <summary>
		/// Draw this checkpoint.
		/// </summary>
		public void Draw()
		{
			for(int i = 0; i < after.Count; i++)
			{
				StageClip clip = after[i];
				if(!clip.Resolved)
					clip.Draw();
			}
		}

		public override string ToString()
		{
			if(Persistant)
				return Name;
			return "Unnamed Checkpoint";
		}
	}
}
