/*
 * Two method display modes: Button (0) or Invoke (1).
 */
namespace Inspector
{
    public enum MethodDisplay
    {
        Button,
        Invoke,
    }
}
