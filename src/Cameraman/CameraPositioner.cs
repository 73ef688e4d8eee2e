namespace Cameraman
{
    /// <summary>
    /// One step of the camera's placement: takes the camera pose computed so far and returns it
    /// changed.
    /// </summary>
    public abstract class CameraPositioner : ComponentMonoBehaviour
    {
        /// <summary>
        /// Called before the positioner is first used.
        /// </summary>
        public virtual void Init()
        {
            throw new System.NotImplementedException();
        }

        public abstract CameraTransform Process(CameraTransform transform);
    }
}
