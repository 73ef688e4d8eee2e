using System.Collections.Generic;
using UnityEngine;

namespace Stage
{
    /// <summary>
    /// A scripted scene on a timeline: actors, tracks of clips, and checkpoints that the clips start
    /// and end on. The Stage* components point back to it through their scene field.
    /// </summary>
    public class Stage : MonoBehaviour
    {
        public SceneState State
        {
            get { throw new System.NotImplementedException(); }
        }

        public StageActor[] Actors
        {
            get { throw new System.NotImplementedException(); }
        }

        public List<StageCheckpoint> Checkpoints
        {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// The checkpoint the timeline starts from.
        /// </summary>
        public StageCheckpoint Origin
        {
            get { throw new System.NotImplementedException(); }
        }

        public void Play()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Redraws the stage's editor view.
        /// </summary>
        public void Repaint()
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Gives the checkpoint at the position, creating it if there is none.
        /// </summary>
        public StageCheckpoint CreateCheckpoint(float position)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Removes the checkpoints that are not persistent and that no clip uses.
        /// </summary>
        public void CleanEmptyCheckpoint()
        {
            throw new System.NotImplementedException();
        }

        public StageCheckpoint PreviousCheckpoint(StageCheckpoint checkpoint)
        {
            throw new System.NotImplementedException();
        }

        public void JumpToCheckpoint(StageCheckpoint checkpoint)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Snaps a clip of the given size placed at position, giving its start and end.
        /// </summary>
        public void SnapClipPosition(StageClip clip, float position, float size, out float start, out float end)
        {
            throw new System.NotImplementedException();
        }

        public bool ValidClipPosition(StageTrack track, StageClip clip, float start, float end)
        {
            throw new System.NotImplementedException();
        }
    }
}
