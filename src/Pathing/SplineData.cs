/*
 * Base class for data attached to a spline, with a per-node Draw hook that does nothing unless it
 * is overridden.
 */
using UnityEngine;
using Inspector;

namespace Pathing {
    [AdvancedInspector]
    public abstract class SplineData : ComponentMonoBehaviour {
        public virtual void Draw (Spline.Node node) {

        }
    }
}
