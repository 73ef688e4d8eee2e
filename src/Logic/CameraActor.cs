/*
 * Actor named Camera by default whose Instance is read live from Camera.main, so it follows
 * whichever camera is main at each read.
 */
using UnityEngine;
using Inspector;

namespace Logic
{
    [AddComponentMenu("")]
    public class CameraActor : LogicActor
    {
        public CameraActor()
        {
            if (string.IsNullOrEmpty(name))
                name = "Camera";
        }

        public override GameObject Instance
        {
            get
            {
                // Returns null while no camera is tagged main; assignments are ignored.
                if (Camera.main == null)
                    return null;

                return Camera.main.gameObject;
            }
            set
            {
            }
        }
    }
}
