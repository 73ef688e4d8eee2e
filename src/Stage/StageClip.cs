using Logic;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Stage
{
	/// <summary>
	/// Base timeline node: waits delay seconds, plays until Play returns true, holds for length
	/// seconds, then posts its output and resolves.
	/// </summary>
	[Inspector.AdvancedInspector]
	public abstract class StageClip : ComponentMonoBehaviour, ILogicOwner
	{
		/// <summary>
		/// Clip state.
		/// </summary>
		public enum ClipState
		{
			Disable = 0,
			Started = 1,
			Playing = 2,
			Played = 3,
			Post = 4,
			Resolved = 5,
		}
		/// <summary>
		/// Clip output.
		/// </summary>
		public enum ClipOutput
		{
			Nothing = 0,
			JumpToCheckpoint = 1,
			JumpToRandomCheckpoint = 2,
		}

		/// <summary>
		/// Node scale.
		/// </summary>
		public const float DEFAULT_SIZE = 75;
		public const float SCALE_HEIGHT = 6;

		/// <summary>
		/// Start checkpoint.
		/// </summary>
		public StageCheckpoint startCheckpoint;
		/// <summary>
		/// End checkpoint.
		/// </summary>
		public StageCheckpoint endCheckpoint;
		/// <summary>
		/// Owner track.
		/// </summary>
		public StageTrack track;
		/// <summary>
		/// Owner actor.
		/// </summary>
		public StageActor sceneActor;
		/// <summary>
		/// Actor container.
		/// </summary>
		public Stage scene;

		/// <summary>
		/// Store current clip state.
		/// </summary>
		[System.NonSerialized]
		protected ClipState state = ClipState.Disable;

		[Inspector.Inspect]
		public ClipOutput output;
		[Inspector.Inspect("IsJump")]
		[Inspector.Restrict("ValidCheckpoint")]
		public StageCheckpoint jump;
		[Inspector.Inspect]
		public float delay;
		[Inspector.Inspect]
		public float length;
		[System.NonSerialized]
		public bool temporary;
		/// <summary>
		/// Store delay time.
		/// </summary>
		private float internalTimer;

		/// <summary>
		/// True when dragged.
		/// </summary>
		[System.NonSerialized]
		public bool dragged;
		/// <summary>
		/// True when resizing node.
		/// </summary>
		[System.NonSerialized]
		public bool resizedLeft;
		/// <summary>
		/// True when resizing node.
		/// </summary>
		[System.NonSerialized]
		public bool resizedRight;
		/// <summary>
		/// Clip position.
		/// </summary>
		[System.NonSerialized]
		public float position;
		/// <summary>
		/// Clip scale.
		/// </summary>
		[System.NonSerialized]
		public float scale;
		/// <summary>
		/// Min time.
		/// </summary>
		[System.NonSerialized]
		public float scaleMin;
		/// <summary>
		/// Max time.
		/// </summary>
		[System.NonSerialized]
		public float scaleMax;
		/// <summary>
		/// Where did this node came from.
		/// </summary>
		[System.NonSerialized]
		public StageActor originActor;
		/// <summary>
		/// Where did this node came from.
		/// </summary>
		[System.NonSerialized]
		public StageTrack originTrack;

		/// <summary>
		/// Gets the owner actor.
		/// </summary>
		/// <value>The actor.</value>
		public LogicActor Actor { get { return sceneActor.actor; } }
		/// <summary>
		/// Every actor's logic actor in the stage, including any that are null.
		/// </summary>
		public LogicActor[] AvailableActors { get { return scene.Actors.Select(x => x.actor).ToArray(); } }

		/// <summary>
		/// Gets a value indicating whether this instance is started.
		/// </summary>
		/// <value><c>true</c> if this instance is started; otherwise, <c>false</c>.</value>
		public bool Started { get { return State == ClipState.Started; } }
		/// <summary>
		/// Gets a value indicating whether this instance is resolved.
		/// </summary>
		/// <value><c>true</c> if this instance is resolved; otherwise, <c>false</c>.</value>
		public bool Resolved { get { return State == ClipState.Resolved; } }

		/// <summary>
		/// Gets or sets the state.
		/// </summary>
		/// <value>The state.</value>
		[Inspector.ReadOnly]
		[Inspector.Inspect]
		public ClipState State
		{
			get { return state; }
			set
			{
				if(state != value)
				{
					state = value;
					// Repaints only on real changes, so assigning the same state has no cost.
					scene.Repaint();
				}
			}
		}

		public bool IsJump()
		{
			return output == ClipOutput.JumpToCheckpoint;
		}

		public IList ValidCheckpoint()
		{
			List<object> valid = new List<object>();
			foreach(StageCheckpoint checkpoint in scene.Checkpoints)
			{
				// Only persistent checkpoints may be jump targets, since non-persistent ones are
				// removed once no clip uses them.
				if(checkpoint.Persistant)
					valid.Add(checkpoint);
			}
			return valid;
		}

		public float Size
		{
			get
			{
				if(endCheckpoint == null || startCheckpoint == null)
					return DEFAULT_SIZE;

				// Zero or negative when the checkpoints overlap or are reversed; Move treats those
				// as DEFAULT_SIZE.
				return endCheckpoint.position - startCheckpoint.position;
			}
		}

		/// <summary>
		/// Allow initialize over code.
		/// </summary>
		public virtual void Init()
		{
			State = ClipState.Disable;
			internalTimer = 0;
		}

		/// <summary>
		/// Reset node to initial state.
		/// </summary>
		public virtual void Enable()
		{
			State = ClipState.Started;
			// The delay is counted down from here; Run starts playing once it reaches zero or
			// below.
			internalTimer = delay;
		}

		/// <summary>
		/// Stops node.
		/// </summary>
		public virtual void Stop()
		{
			State = ClipState.Disable;
			internalTimer = 0;
		}

		/// <summary>
		/// Handle processing flow of this node in the graph.
		/// </summary>
		public virtual void Run()
		{
			if(State == ClipState.Resolved)
				return;

			if(State == ClipState.Started)
			{
				// The state change falls through to the checks below, so playing can begin in the
				// same frame the delay expires.
				if(internalTimer <= 0)
				{
					State = ClipState.Playing;
					internalTimer = 0;
				}
				else
				{
					internalTimer -= Time.deltaTime;
				}
			}

			if(State == ClipState.Playing || State == ClipState.Played)
			{
				internalTimer += Time.deltaTime;
				if(State == ClipState.Playing && Play())
					State = ClipState.Played;
				if(State == ClipState.Played)
				{
					// A length of zero posts as soon as Play succeeds; a negative length never
					// posts from Played.
					if(length == 0 || (length > 0 && internalTimer >= length))
					{
						State = ClipState.Post;
						Post();
					}
				}
			}
			if(State == ClipState.Post)
			{
				internalTimer += Time.deltaTime;
				// The timer keeps counting from playing, so with length 2 and a Play taking 3 s,
				// Post resolves on the next frame.
				if(internalTimer >= length)
					State = ClipState.Resolved;
			}
		}

		/// <summary>
		/// Process the post event.
		/// </summary>
		protected void Post()
		{
			if(output == ClipOutput.JumpToCheckpoint && jump != null)
			{
				scene.JumpToCheckpoint(jump);
				// After a jump the clip goes back to Disable instead of resolving, so it can run
				// again when the timeline reaches it.
				State = ClipState.Disable;
			}
		}

		/// <summary>
		/// Process node clip.
		/// </summary>
		protected abstract bool Play();

		/// <summary>
		/// Draw node editor.
		/// </summary>
		public abstract void Draw();

		/// <summary>
		/// Copy this instance.
		/// </summary>
		public virtual void Copy() { }

		/// <summary>
		/// Move the node toward position.
		/// </summary>
		/// <param name="position">Position.</param>
		public bool Move(float position)
		{
			float size = DEFAULT_SIZE;
			if(startCheckpoint != null && endCheckpoint != null)
				size = endCheckpoint.position - startCheckpoint.position;
			// Keeps the clip's existing width; a missing or non-positive span falls back to
			// DEFAULT_SIZE, e.g. checkpoints at 40 and 40 give 75.
			if(size <= 0)
				size = DEFAULT_SIZE;
			float end = position + size;

			// Snapping can shift both ends; validity is checked on the snapped range, the clip is
			// placed on it, and a rejected move changes nothing.
			scene.SnapClipPosition(this, position, size, out position, out end);
			if(!scene.ValidClipPosition(track, this, position, end))
				return false;
			
			// Unlinks from the old checkpoints before linking new ones, so no checkpoint keeps a
			// stale reference to this clip.
			if(startCheckpoint != null)
				startCheckpoint.after.Remove(this);
			if(endCheckpoint != null)
				endCheckpoint.before.Remove(this);

			startCheckpoint = scene.CreateCheckpoint(position);
			startCheckpoint.after.Add(this);
			endCheckpoint = scene.CreateCheckpoint(end);
			endCheckpoint.before.Add(this);

			// Clears old checkpoints left with no clips now that this clip has moved away from
			// them.
			scene.CleanEmptyCheckpoint();
			return true;
		}

		public override string ToString()
		{
			return GetType().Name;
		}
	}
}
