/*
 * Inspector levels Basic, Advanced and Debug, numbered 0 to 2.
 */
namespace Inspector
{
    public enum InspectorLevel
    {
        Basic,
        Advanced,
        Debug,
    }
}
