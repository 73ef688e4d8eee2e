/*
 * Places a camera target on a spline by projecting another target's position onto it. It then adds
 * an offset, either along world axes or in a frame built from the spline tangent at the projected
 * point. GetPosition and GetOrientation each repeat the projection on their own, and both reuse
 * the coefficient it outputs.
 */
using UnityEngine;
using Pathing;
using Inspector;

namespace Cameraman
{
    [Descriptor(Name = "Spline Projection Target")]
    [AddComponentMenu("")]
    public class CameraSplineProjectionTarget : CameraTarget
    {
        [SerializeField]private Spline spline;
        [CreateDerived, SerializeField]private CameraTarget projectionTarget;
        [SerializeField]private float pathOffset;
        [SerializeField]private Space space;
        [SerializeField]private Vector3 offset = Vector3.zero;

        private void OnDrawGizmos()
        {
            // This uses the same guard as GetPosition, so no gizmo is drawn when the position
            // would fall back to the origin.
            if(projectionTarget == null || spline == null) return;

            Gizmos.color = new Color(0, 1, 0.5f, 0.5f);
            Gizmos.DrawSphere(GetPosition(), 0.1f);
        }

        public override Vector3 GetPosition()
        {
            if(projectionTarget == null || spline == null) return Vector3.zero;

            float coef;
            Vector3 pos = spline.Project(projectionTarget.GetPosition(), pathOffset, out coef);

            // With Space.World the identity rotation leaves the offset in world axes. With
            // Space.Self, an offset of (0,0,1) moves one unit along the tangent.
            Quaternion orientation = Quaternion.identity;
            if(space == Space.Self)
            {
                orientation = Quaternion.LookRotation(spline.GetTangeant(coef), spline.transform.up);
            }

            return pos + (orientation * offset);
        }

        public override Quaternion GetOrientation()
        {
            if(projectionTarget == null || spline == null) return Quaternion.identity;

            float coef;
            spline.Project(projectionTarget.GetPosition(), pathOffset, out coef);
            // Here the offset is read as Euler angles in degrees, so (0,90,0) rotates the spline
            // orientation by 90 degrees around Y.
            return Quaternion.Euler(offset) * spline.GetOrientation(coef);
        }
    }
}
