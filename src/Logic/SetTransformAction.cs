/*
 * Moves and rotates the reference object, either to absolute world values or relative to a
 * destination object; position and rotation are each applied only when their flag is set.
 */
using UnityEngine;

using Inspector;

namespace Logic
{
    [AdvancedInspector]
    [AddComponentMenu("")]
    [Descriptor(Name = "Set Transform")]
    public class SetTransformAction : LogicAction
    {
        [SerializeField, Inspect]
        private LogicReference reference;
        [Inspect, SerializeField]
        private LogicReference destination;
        [Inspect("IsPosition"), SerializeField]
        private Vector3 position;
        [Inspect, SerializeField]
        private bool setPosition = true;
        [Inspect, SerializeField]
        private bool setRotation;
        [Inspect("IsRotation"), SerializeField]
        private Quaternion rotation;

        private bool IsPosition()
        {
            return setPosition;
        }

        private bool IsRotation()
        {
            return setRotation;
        }

        public override bool Play()
        {
            GameObject r = reference;
            GameObject d = destination;

            // Nothing to move, but the action still resolves.
            if (!r)
                return true;

            if (!d)
            {
                if (setPosition)
                    r.transform.position = position;

                if (setRotation)
                    r.transform.rotation = rotation;
            }
            else
            {
                if (setPosition)
                    r.transform.position = d.transform.TransformPoint(position);

                // The stored rotation is applied after the destination's, so it acts in the
                // destination's local frame.
                if (setRotation)
                    r.transform.rotation = d.transform.rotation * rotation;
            }
            return true;
        }
    }
}
