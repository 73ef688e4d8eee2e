namespace Inspector
{
    /// <summary>
    /// Help levels from None (0) to Error (3).
    /// </summary>
    public enum HelpType
    {
        None,
        Info,
        Warning,
        Error,
    }
}
