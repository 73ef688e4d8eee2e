/*
 * Returns one inspector-set vector as a position and, read as Euler angles in degrees, as an
 * orientation, so (0,90,0) gives a 90-degree yaw.
 */
using UnityEngine;
using Inspector;

namespace Cameraman
{
    [Descriptor(Name = "Value Target")]
    [AddComponentMenu("")]
    public class CameraValueTarget : CameraTarget
    {
        [Inspect]public Vector3 value;

        public override Vector3 GetPosition()
        {
            return value;
        }

        public override Quaternion GetOrientation()
        {
            return Quaternion.Euler(value);
        }
    }
}
