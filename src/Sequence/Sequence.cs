using System;
using System.Collections.Generic;
using Inspector;
using UnityEngine;

namespace Sequence {
    [AdvancedInspector]
    [Descriptor ( Name = "Sequence")]
    public class Sequence : MonoBehaviour {
        public event EventHandler Updated;
        float time;
        [SerializeField]
        bool activated=false;

        [SerializeField]
        List<SequenceActor> actors = new List<SequenceActor> ();
        public List<SequenceActor> Actors { get { return actors; } }

        [SerializeField]
        string name = string.Empty;

        /// <summary>
        /// The name of the Sequence shown in the inspector
        /// </summary>
        [Inspect]
        public string Name {
            get { return name; }
            set { name = value;
            }
        }

        [SerializeField]
        float length = 10f;

        /// <summary>
        /// Length of the sequence timeline in the UI
        /// </summary>
        public float Length {
            set { length = Mathf.Clamp (value, 0.5f, float.MaxValue); }
            get { return length; }
        }

        /// <summary>
        /// Timeline cursor time for the sequence in the UI
        /// </summary>
        public float Time {
            // The cursor is limited to the current length. Shortening Length afterwards does not
            // clamp a cursor that is already past the end.
            set { time = Mathf.Clamp (value, 0, length); }
            get { return time; }
        }

        /// <summary>
        /// The activation state of the sequence asset
        /// </summary>
        [Inspect]
        public bool Activated {
            // Enable or Disable runs only when the value actually changes.
            set {
                if (activated != value) {
                    activated = value;
                    if (activated) {
                        Enable ();
                    } else {
                        Disable ();
                    }
                }
            }
            get { return activated; }
        }

        /// <summary>
        /// This is the total row count for the UI, with each collapsed actor counted as one row.
        /// </summary>
        public int TrackCount {
            get {
                int trackCount = 0;
                for (int i = 0; i < actors.Count; i++) {
                    trackCount += actors[i].TrackCount;
                }
                return trackCount;
            }
        }

        public void Repaint () {
            if (Updated != null) {
                Updated (this, null);
            }
        }

        private void Enable () {
            activated = true;
            foreach (var actor in Actors) {
                actor.Enable ();
            }
            Repaint ();
        }

        private void Disable () {
            activated = false;
            Repaint ();
        }

        /// <summary>
        /// A sequence always ends up with a name and at least one actor.
        /// </summary>
        public void CheckIntegrity () {
            if (name == string.Empty) {
                name = "Unnamed Sequence";
            }
            if (actors.Count == 0) {
                CreateActor ();
            }
        }

        /// <summary>
        /// Adds an actor to the sequence
        /// </summary>
        public SequenceActor CreateActor () {
            // Each actor is a component on the sequence's own GameObject, and it is also added to
            // the serialized list.
            SequenceActor instance = gameObject.AddComponent<SequenceActor> ();
            instance.sequence = this;
            instance.Owner = this;
            actors.Add (instance);
            Repaint ();
            return instance;
        }

        /// <summary>
        /// Create a additional track for an actor
        /// </summary>
        public void CreateTrack (SequenceActor actor) {
            // The stored count, as TrackCount gives one row for a collapsed actor.
            actor.trackCount++;
        }
    }
}
