/*
 * Base for actions that carry a length in seconds.
 */
using Inspector;

using UnityEngine;

namespace Logic
{
	public abstract class LogicTimedAction : LogicAction
	{
        [SerializeField]
        protected float actionLength = 1f;

        [Inspect]
        public float ActionLength
        {
            get
            {
                return actionLength;
            }
            set
            {
                // Negative values clamp to zero, so setting -2 stores 0; the serialized field
                // itself is not checked.
                actionLength = Mathf.Clamp(value, 0, float.MaxValue);
            }
        }
	}
	
}
