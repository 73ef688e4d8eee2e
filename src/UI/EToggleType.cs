/*
 * Toggle kinds numbered 0 to 3, from NONE to ANIMATION.
 */
namespace UI
{
    public enum EToggleType
    {
        NONE,
        POSITION,
        COLOR,
        ANIMATION
    }
}
