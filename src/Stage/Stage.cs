using System.Collections.Generic;
using UnityEngine;

namespace Stage
{
    /// <summary>
    /// A scripted scene on a timeline: actors, tracks of clips, and checkpoints that the clips start
    /// and end on. The Stage* components point back to it through their scene field.
    /// </summary>
    /// <remarks>
    /// The actors are the StageActor components of the stage's GameObject that name it as their scene;
    /// the checkpoints are made by CreateCheckpoint (clips call it when they are placed), in position
    /// order. Positions only order the checkpoints: time comes from each clip's delay, Play and length.
    /// While playing, each frame runs the checkpoints in order: a checkpoint starts (its clips begin
    /// their delay) once it is no longer blocked, that is once the checkpoint before it runs and the
    /// clips ending at it are done, and a started checkpoint runs its clips until all are resolved.
    /// A jump takes effect after the frame's run: every clip is reset and play starts again at the
    /// jump's checkpoint. Play is over when no checkpoint is left running; the clips are then stopped,
    /// the actors disabled, and State is Resolved.
    /// </remarks>
    public class Stage : MonoBehaviour
    {
        [SerializeField]
        private StageCheckpoint origin;

        [SerializeField]
        private List<StageCheckpoint> checkpoints = new List<StageCheckpoint>();

        [System.NonSerialized]
        private SceneState state = SceneState.Stop;

        [System.NonSerialized]
        private StageCheckpoint pendingJump;

        public SceneState State
        {
            get { return state; }
        }

        public StageActor[] Actors
        {
            get
            {
                List<StageActor> actors = new List<StageActor>();
                foreach (StageActor actor in GetComponents<StageActor>())
                {
                    if (actor.scene == this)
                        actors.Add(actor);
                }
                return actors.ToArray();
            }
        }

        /// <summary>
        /// Every checkpoint, the origin first, in position order.
        /// </summary>
        public List<StageCheckpoint> Checkpoints
        {
            get
            {
                CreateOrigin();
                // Checkpoints can be dragged, so the order is checked on each read.
                for (int i = 1; i < checkpoints.Count; i++)
                {
                    if (checkpoints[i - 1].position > checkpoints[i].position)
                    {
                        checkpoints.Sort((a, b) => a.position.CompareTo(b.position));
                        Reindex();
                        break;
                    }
                }
                return checkpoints;
            }
        }

        /// <summary>
        /// The checkpoint the timeline starts from.
        /// </summary>
        public StageCheckpoint Origin
        {
            get
            {
                CreateOrigin();
                return origin;
            }
        }

        /// <summary>
        /// Plays the timeline from the origin: the actors are enabled, every clip is reset, and the
        /// origin starts. Playing again while playing starts over.
        /// </summary>
        public void Play()
        {
            Begin(Origin);
        }

        /// <summary>
        /// Redraws the stage's editor view; a running game has none.
        /// </summary>
        public void Repaint()
        {
        }

        /// <summary>
        /// Gives the checkpoint at the position, creating it if there is none.
        /// </summary>
        public StageCheckpoint CreateCheckpoint(float position)
        {
            foreach (StageCheckpoint existing in Checkpoints)
            {
                if (Mathf.Approximately(existing.position, position))
                    return existing;
            }

            StageCheckpoint checkpoint = NewCheckpoint(position);
            int index = checkpoints.FindIndex(c => c.position > position);
            checkpoints.Insert(index < 0 ? checkpoints.Count : index, checkpoint);
            Reindex();
            return checkpoint;
        }

        /// <summary>
        /// Removes the checkpoints that are not persistent and that no clip uses.
        /// </summary>
        public void CleanEmptyCheckpoint()
        {
            foreach (StageCheckpoint checkpoint in Checkpoints.ToArray())
            {
                if (checkpoint == origin || checkpoint.Persistant || checkpoint.before.Count > 0 || checkpoint.after.Count > 0)
                    continue;

                checkpoints.Remove(checkpoint);
                Destroy(checkpoint);
            }
            Reindex();
        }

        /// <summary>
        /// The checkpoint just before this one on the timeline; null for the origin.
        /// </summary>
        public StageCheckpoint PreviousCheckpoint(StageCheckpoint checkpoint)
        {
            int index = Checkpoints.IndexOf(checkpoint);
            if (index <= 0)
                return null;
            return checkpoints[index - 1];
        }

        /// <summary>
        /// Moves play to the checkpoint. While playing, the jump takes effect once the current frame's
        /// run is over; otherwise play starts there.
        /// </summary>
        public void JumpToCheckpoint(StageCheckpoint checkpoint)
        {
            if (checkpoint == null)
                return;

            if (state == SceneState.Play)
                pendingJump = checkpoint;
            else
                Begin(checkpoint);
        }

        /// <summary>
        /// Snaps a clip of the given size placed at position, giving its start and end.
        /// </summary>
        /// <remarks>
        /// Either end snaps to the nearest checkpoint within StageCheckpoint.SIZE, whichever is nearer,
        /// the size being kept; the clip's own checkpoints do not attract it unless another clip uses them
        /// or they are persistent. A clip never starts before the origin.
        /// </remarks>
        public void SnapClipPosition(StageClip clip, float position, float size, out float start, out float end)
        {
            start = position;
            end = position + size;
            float nearest = StageCheckpoint.SIZE;

            foreach (StageCheckpoint checkpoint in Checkpoints)
            {
                if (OnlyHolds(checkpoint, clip))
                    continue;

                float toStart = Mathf.Abs(checkpoint.position - position);
                if (toStart < nearest)
                {
                    nearest = toStart;
                    start = checkpoint.position;
                    end = start + size;
                }

                float toEnd = Mathf.Abs(checkpoint.position - (position + size));
                if (toEnd < nearest)
                {
                    nearest = toEnd;
                    end = checkpoint.position;
                    start = end - size;
                }
            }

            if (start < Origin.position)
            {
                start = Origin.position;
                end = start + size;
            }
        }

        /// <summary>
        /// A clip may span start to end when it begins at or after the origin, has a length, and
        /// overlaps no other clip of the track (touching ends are allowed).
        /// </summary>
        public bool ValidClipPosition(StageTrack track, StageClip clip, float start, float end)
        {
            if (start < Origin.position || end <= start)
                return false;

            if (track == null)
                return true;

            foreach (StageClip other in track.clips)
            {
                if (other == null || other == clip || other.startCheckpoint == null || other.endCheckpoint == null)
                    continue;

                if (start < other.endCheckpoint.position && other.startCheckpoint.position < end)
                    return false;
            }
            return true;
        }

        private void Update()
        {
            if (state != SceneState.Play)
                return;

            bool running = false;
            foreach (StageCheckpoint checkpoint in Checkpoints.ToArray())
            {
                if (checkpoint.State == StageCheckpoint.CheckpointState.Disabled && !checkpoint.Blocked)
                    checkpoint.Startup();

                if (checkpoint.State == StageCheckpoint.CheckpointState.Started || checkpoint.State == StageCheckpoint.CheckpointState.Playing)
                    checkpoint.Run();

                if (pendingJump != null)
                    break;

                if (checkpoint.State == StageCheckpoint.CheckpointState.Started || checkpoint.State == StageCheckpoint.CheckpointState.Playing)
                    running = true;
            }

            if (pendingJump != null)
            {
                StageCheckpoint jump = pendingJump;
                pendingJump = null;
                Restart(jump);
            }
            else if (!running)
            {
                End();
            }
        }

        /// <summary>
        /// Draws the clips of the running checkpoints (the GUI actions draw here).
        /// </summary>
        private void OnGUI()
        {
            if (state != SceneState.Play)
                return;

            foreach (StageCheckpoint checkpoint in checkpoints.ToArray())
            {
                if (checkpoint.State == StageCheckpoint.CheckpointState.Started || checkpoint.State == StageCheckpoint.CheckpointState.Playing)
                    checkpoint.Draw();
            }
        }

        private void Begin(StageCheckpoint checkpoint)
        {
            if (state == SceneState.Play)
                Stop();

            foreach (StageActor actor in Actors)
                actor.Enable();

            state = SceneState.Play;
            Restart(checkpoint);
        }

        /// <summary>
        /// Resets every clip and starts the checkpoint.
        /// </summary>
        private void Restart(StageCheckpoint checkpoint)
        {
            pendingJump = null;
            foreach (StageCheckpoint each in Checkpoints)
                each.Disable();
            foreach (StageCheckpoint each in checkpoints)
                each.Enable();
            checkpoint.Startup();
        }

        private void End()
        {
            Stop();
            state = SceneState.Resolved;
        }

        private void Stop()
        {
            foreach (StageCheckpoint checkpoint in checkpoints)
                checkpoint.Disable();

            foreach (StageActor actor in Actors)
                actor.Disable();

            state = SceneState.Stop;
            pendingJump = null;
        }

        private void CreateOrigin()
        {
            if (origin != null)
                return;

            origin = NewCheckpoint(0);
            checkpoints.Insert(0, origin);
            origin.Persistant = true;
            origin.Name = "Start";
            Reindex();
        }

        private StageCheckpoint NewCheckpoint(float position)
        {
            StageCheckpoint checkpoint = gameObject.AddComponent<StageCheckpoint>();
            checkpoint.scene = this;
            checkpoint.Owner = this;
            checkpoint.position = position;
            return checkpoint;
        }

        private void Reindex()
        {
            for (int i = 0; i < checkpoints.Count; i++)
                checkpoints[i].index = i;
        }

        /// <summary>
        /// True when the checkpoint is there for this clip alone, and goes when the clip moves.
        /// </summary>
        private static bool OnlyHolds(StageCheckpoint checkpoint, StageClip clip)
        {
            if (checkpoint.Persistant)
                return false;

            foreach (StageClip other in checkpoint.before)
            {
                if (other != clip)
                    return false;
            }
            foreach (StageClip other in checkpoint.after)
            {
                if (other != clip)
                    return false;
            }
            return true;
        }
    }
}
