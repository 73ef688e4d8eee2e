/*
 * Moves a camera target along a direction by a distance the mouse scroll wheel changes, clamped to
 * a range. The base point comes from one target and the direction from the forward axis of another
 * target's orientation, which is also returned as this target's orientation.
 */
using UnityEngine;
using Inspector;

namespace Cameraman
{
    [Descriptor(Name = "Zoom Target")]
    [AddComponentMenu("")]
    public class CameraZoomTarget : CameraTarget
    {
        [Inspect,CreateDerived]public CameraTarget linearPosition;
        [Inspect,CreateDerived]public CameraTarget linearDirection;
        [Inspect]public float speed;
        [Inspect]public float min;
        [Inspect]public float max;

        /// <summary>
        /// This holds the distance along the direction between calls. It starts at 0, and Clamp
        /// pulls it into [min, max] on first use.
        /// </summary>
        private float offset;

        public override Vector3 GetPosition()
        {
            if(linearPosition == null || linearDirection == null) return Vector3.zero;

            // The distance changes only when GetPosition runs. For example, scroll 0.1 with speed
            // 5, min 0 and max 3 gives an offset of 0.5.
            offset = Mathf.Clamp(offset + Input.GetAxis("Mouse ScrollWheel") * speed, min ,max);

            return linearPosition.GetPosition() + (linearDirection.GetOrientation() * Vector3.forward) * offset;
        }

        public override Quaternion GetOrientation()
        {
            if(linearDirection == null) return Quaternion.identity;

            return linearDirection.GetOrientation();
        }
    }
}
