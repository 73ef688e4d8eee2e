/*
 * One row group in a sequence timeline, tied to a LogicActor and to the clips placed on its
 * tracks. The actor's Name setter and the track count feed the owning sequence's UI. Setting the
 * name triggers a repaint, so the sequence field must already be set. Sequence.CreateActor sets it
 * right after adding the component.
 */
using Inspector;
using Logic;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sequence {

    [AdvancedInspector]
    public class SequenceActor : ComponentMonoBehaviour {
        public const float HEIGHT = 18f;
        public const float LENGTH = 128f;

        [SerializeField]
        public Sequence sequence;

        [SerializeField]
        string name;

        /// <summary>
        /// Name of the actor shown in the inspector
        /// </summary>
        [Inspect]
        public string Name {
            get { return name; }
            set {
                name = value;
                // Tells the owning sequence to redraw. This needs the sequence field, which
                // Sequence.CreateActor sets.
                sequence.Repaint ();
            }
        }

        [SerializeField]
        private List<SequenceClip> actions = new List<SequenceClip> ();

        /// <summary>
        /// The actor as selected by user
        /// </summary>
        [Inspect]
        [CreateDerived]
        public LogicActor actor;

        [SerializeField]
        internal int trackCount = 1;

        public int TrackCount {
            // The setter keeps the count at 1 or more. When open is false, the getter reports a
            // single row no matter what is stored.
            set { trackCount = Mathf.Clamp (value, 1, int.MaxValue); }
            get {
                if (!open) {
                    return 1;
                }
                return trackCount;
            }
        }

        public void Enable () {
            // Forwards to the logic actor, so actor must be set before the sequence is activated.
            actor.Enable ();
        }

        /// <summary>
        /// The actor instance
        /// </summary>
        public GameObject Instance {
            get { return actor.Instance; }
            set { actor.Instance = value; }
        }

        public bool open = true;
    }

    [AdvancedInspector]
    [Serializable]
    public abstract class SequenceClip {
        [Inspect]
        [DisplayAsParent]
        public LogicAction action;
        public SequenceActor actor;
        public int index;
        public float start;
        public float length;
    }
}
