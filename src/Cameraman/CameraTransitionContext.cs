using System;

namespace Cameraman
{
    /// <summary>
    /// Settings of a camera transition, applied to a CameraBehaviour.
    /// </summary>
    [Serializable]
    public class CameraTransitionContext
    {
        public void Transition(CameraBehaviour behaviour)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Duplicates the context's own data after its owner has been copied.
        /// </summary>
        public void Copy()
        {
            throw new System.NotImplementedException();
        }
    }
}
