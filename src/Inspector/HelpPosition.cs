namespace Inspector
{
    /// <summary>
    /// Help placement: After (0, the default) or Before (1).
    /// </summary>
    public enum HelpPosition
    {
        After,
        Before,
    }
}
