namespace Cameraman
{
    /// <summary>
    /// Base of the positioners that shake the camera around its pose.
    /// </summary>
    public abstract class CameraShaker : CameraPositioner
    {
    }
}
