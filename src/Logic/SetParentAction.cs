/*
 * Reparents each referenced child under the parent reference, or to the scene root when the parent
 * does not resolve, then resolves.
 */
using UnityEngine;
using Inspector;

namespace Logic
{
    [Descriptor(Name = "Set Parent"), AddComponentMenu(""), AdvancedInspector]
    public class SetParentAction : LogicAction
    {
        [Inspect, SerializeField]
        private LogicReference[] children;
        [Inspect, SerializeField]
        private LogicReference parent;

        public override bool Play()
        {
            // Resolved once before the loop, so every child gets the same parent.
            GameObject p = parent;

            // For each references
            for (int i = 0, imax = children.Length; i < imax; i++)
            {
                GameObject o = children[i];
                if (o)
                {
                    if (p)
                        o.transform.parent = p.transform;
                    else
                        o.transform.parent = null;
                }
            }
            return true;
        }
    }
}
