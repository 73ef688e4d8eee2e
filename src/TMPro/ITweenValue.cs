/*
 * Internal tween contract: apply a float percentage, report the duration and whether time scale is
 * ignored, and check the target.
 */
namespace TMPro
{
    internal interface ITweenValue
    {
        void TweenValue(float floatPercentage);
        bool ignoreTimeScale { get; }
        float duration { get; }
        bool ValidTarget();
    }
}
