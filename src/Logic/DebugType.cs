/*
 * Five debug kinds, Log (0) through Break (4).
 */
namespace Logic
{
    public enum DebugType
    {
        Log,
        Warning,
        Error,
        Exception,
        Break,
    }
}
