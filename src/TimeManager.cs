using UnityEngine;

/// <summary>
/// Drives Time.timeScale: eases it toward a target and holds it at zero while paused.
/// </summary>
public class TimeManager : Manager<TimeManager>
{
    private static bool pause;
    private static float from = 1f;
    private static float target = 1f;
    private static float current = 1f;
    private static float duration;
    private static float elapsed;

    public static bool Pause
    {
        get { return pause; }
        set
        {
            pause = value;
            Apply();
        }
    }

    /// <summary>
    /// Eases the time scale to timeScale over transitionTime seconds of real time; zero sets it at
    /// once.
    /// </summary>
    public static void SetTarget(float timeScale, float transitionTime)
    {
        from = current;
        target = timeScale;
        duration = transitionTime;
        elapsed = 0f;
        if (transitionTime <= 0f)
            current = target;
        Apply();
    }

    private void Update()
    {
        if (elapsed >= duration)
            return;
        elapsed += Time.unscaledDeltaTime;
        current = Mathf.Lerp(from, target, elapsed / duration);
        Apply();
    }

    private static void Apply()
    {
        Time.timeScale = pause ? 0f : current;
    }
}
