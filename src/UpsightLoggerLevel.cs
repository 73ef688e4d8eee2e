/// <summary>
/// Logger levels from Error (0) to Verbose (4).
/// </summary>
public enum UpsightLoggerLevel
{
    Error,
    Warn,
    Info,
    Debug,
    Verbose,
}
