using UnityEngine;

namespace Cameraman
{
    /// <summary>
    /// A camera pose, passed through the positioners.
    /// </summary>
    public class CameraTransform
    {
        public Vector3 position;
        public Quaternion rotation;
        public float fieldOfView;
    }
}
