/// <summary>
/// Drives Time.timeScale: eases it toward a target and holds it at zero while paused.
/// </summary>
public class TimeManager : Manager<TimeManager>
{
    public static bool Pause { get; set; }

    /// <summary>
    /// Eases the time scale to timeScale over transitionTime seconds.
    /// </summary>
    public static void SetTarget(float timeScale, float transitionTime)
    {
        throw new System.NotImplementedException();
    }
}
