namespace Cameraman
{
    /// <summary>
    /// One step of the camera's placement: takes the camera pose computed so far and returns it
    /// changed.
    /// </summary>
    public abstract class CameraPositioner : ComponentMonoBehaviour
    {
        /// <summary>
        /// Called before the positioner is first used: when its camera starts, or when a transition
        /// hands it to a camera. Positioners that keep state across frames reset it here.
        /// </summary>
        public virtual void Init()
        {
        }

        public abstract CameraTransform Process(CameraTransform transform);
    }
}
