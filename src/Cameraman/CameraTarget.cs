using UnityEngine;

namespace Cameraman
{
    /// <summary>
    /// A point the camera looks at or follows: gives a position and an orientation each time it is
    /// asked.
    /// </summary>
    public abstract class CameraTarget : ComponentMonoBehaviour
    {
        public abstract Vector3 GetPosition();

        public abstract Quaternion GetOrientation();
    }
}
