/*
 * Measures the frame rate every Update and smooths it with SmoothDamp. When the smoothed rate
 * stays outside a band around TargetFPS for long enough, it moves the quality manager one category
 * up or down. Raw and smoothed samples are kept newest-first in two lists capped at BufferSize.
 * OnRenderObject draws them as a graph in front of the main camera, and OnGUI prints the current
 * values. Each frame also sets the global shader LOD from ShaderLodMax, indexed by the current
 * quality level.
 */
using UnityEngine;
using System.Collections.Generic;
using Inspector;

public class DynamicQuality : QualitySelector {
    private float LastFrameTime;

    private float Fps;

    /// <summary>
    /// Smoothed frames per second, updated once per Update. The band test and both graphs read this
    /// value.
    /// </summary>
    private float SmootedFps;
    public float SmootedFpsDamp;
    private float SmootedFpsVel;

    public int BufferSize = 1024;

    [Inspect]
    public float TargetFPS = 30.0f;
    [Inspect]
    public float CorridorRange = 5.0f;

    [Inspect]
    public bool ShowRawData = true;

    public float XSize;
    public float YSize;

    private List<float> History = new List<float>();
    private List<float> SmoothedHistory = new List<float>();

    private bool LogShaderLodError = true;

    public float TimeBeforeShift = 1.0f;
    /// <summary>
    /// Seconds spent outside the band. It is reset only when a shift runs, not when the rate comes
    /// back into range.
    /// </summary>
    private float ShiftTimer;
    public enum TrackerState{
        inRange,
        LowerFPS,
        HigherFPS,
    }

    TrackerState LastTrackerState;
    TrackerState trackerState;

    public int[] ShaderLodMax;

    public event GenericEventHandler OnStateChanged;
    public override void Init() {
       
    }

    public void SetTrackerState()
    {
        // Both bounds are exclusive. With TargetFPS 30 and CorridorRange 5, the band is 25 to 35.
        // A value of exactly 25 or 35 matches none of the branches and leaves the previous state
        // in place.
        if( (SmootedFps > TargetFPS - CorridorRange) && (SmootedFps < TargetFPS + CorridorRange))
        {
            trackerState = TrackerState.inRange;
        }
        else if(SmootedFps < TargetFPS - CorridorRange)
        {
            trackerState = TrackerState.LowerFPS;
            // For example, with TimeBeforeShift 1, a smoothed rate of 22 first has to stay low for
            // one second of Time.time before DownShift runs.
            if(ShiftTimer < TimeBeforeShift)
                return;
            DownShift();

        }else if(SmootedFps > TargetFPS + CorridorRange)
        {
            trackerState = TrackerState.HigherFPS;
            if(ShiftTimer < TimeBeforeShift)
                return;
            UpShift();
        }
    }

    static int quality{
        get{
            return QualitySettings.GetQualityLevel();
        }
    }


    void UpShift()
    {
        Debug.Log("IncreaseLevel");
        // The manager ignores a category past the last quality level, so at the top this does
        // nothing except reset the timer.
        Manager<QualityManager>.Instance.SetQualityLevel((QualityManager.Category)(Manager<QualityManager>.Instance.CurrentCategory + 1));

        ShiftTimer = 0.0f;
    }
    void DownShift()
    {
        Debug.Log("DecreaseLevel");
        // Below Fastest the cast gives a negative value, which the manager rejects. The timer is
        // still reset.
        Manager<QualityManager>.Instance.SetQualityLevel((QualityManager.Category)(Manager<QualityManager>.Instance.CurrentCategory - 1));
        ShiftTimer = 0.0f;
    }

    void Update() {
        // Set quality of shaders
        if (QualitySettings.names.Length == ShaderLodMax.Length) {
            // Needs one ShaderLodMax entry per quality level. If the lengths differ, the error is
            // logged once and the LOD is left alone.
            Shader.globalMaximumLOD = ShaderLodMax[quality];
        } else if (LogShaderLodError) {
            Debug.LogError ("DynamicQuality.ShaderLodMax.Lengh and QualitySettings.names.Length should be equal.");
            LogShaderLodError = false;
        }

        // The time since the last Update is measured from Time.time, so it follows timeScale and
        // not real time. A paused clock (timeScale 0) gives no frame to measure.
        float deltaTime = Time.time - LastFrameTime;
        if (deltaTime <= 0.0f)
            return;

        // Uses the state from the previous frame, because SetTrackerState only runs at the end of
        // this method.
        if( trackerState != TrackerState.inRange)
        {
            ShiftTimer += (deltaTime);
        }
       
        Fps = 1.0f / deltaTime;
        // Newest sample goes to index 0. Past BufferSize the oldest one, at the end, is dropped.
        History.Insert(0, Fps);
        if (History.Count > BufferSize)
            History.RemoveAt(History.Count - 1);
        LastFrameTime = Time.time;
        SmootedFps = Mathf.SmoothDamp(SmootedFps, Fps, ref SmootedFpsVel, SmootedFpsDamp);

        SmoothedHistory.Insert(0, SmootedFps);
        if (SmoothedHistory.Count > BufferSize)
            SmoothedHistory.RemoveAt(SmoothedHistory.Count - 1);


        // Must come after the smoothing above so the band test sees this frame's value.
        SetTrackerState();

    }

    static Material lineMaterial;
    /// <summary>
    /// Creates the material once, and every instance of this class shares it through the static
    /// field.
    /// </summary>
    static void CreateLineMaterial()
    {
        if (!lineMaterial)
        {
            // Unity has a built-in shader that is useful for drawing
            // simple colored things.
            var shader = Shader.Find("Hidden/Internal-Colored");
            lineMaterial = new Material(shader);
            lineMaterial.hideFlags = HideFlags.HideAndDontSave;
            // Set blend mode to alpha blending.
            lineMaterial.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
            lineMaterial.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
            // Turn off backface culling and depth writes.
            lineMaterial.SetInt("_Cull", (int)UnityEngine.Rendering.CullMode.Off);
            lineMaterial.SetInt("_ZWrite", 0);
        }
    }
    public void OnRenderObject()
    {
        // Apply the line material
        CreateLineMaterial();
        lineMaterial.SetPass(0);

        GL.PushMatrix();
        // Set transformation matrix for drawing to
        // match the main camera
        if (Camera.main != null)
            GL.MultMatrix(
                Camera.main.transform.localToWorldMatrix * 
                Matrix4x4.TRS(Vector3.forward, Quaternion.identity, Vector3.one));

        GL.Begin(GL.QUADS);
        // Draw background
        GL.Color(new Color(0, 0, 0, 0.48f));
        // Y is frames per second divided by YSize. This quad covers 0 to 120.
        GL.Vertex3(-XSize, 0.0f / YSize, 0);
        GL.Vertex3(XSize, 0.0f / YSize, 0);
        GL.Vertex3(XSize, 120.0f / YSize, 0);
        GL.Vertex3(-XSize, 120.0f / YSize, 0);
        GL.End();


        GL.Begin(GL.LINES);

        GL.Color(new Color(1, 0, 0, 0.28f));
        if (ShowRawData)
            for (int i = 0; i < History.Count - 1; i++) {
                // X maps a sample's index over the screen width in pixels to the range -XSize to
                // XSize. With XSize 1 and Screen.width 1024, index 512 lands at 0. The newest
                // sample sits at the left edge.
                GL.Vertex3(i * XSize * 2.0f / Screen.width - XSize, History[i] / YSize, 0);
                GL.Vertex3((i + 1) * XSize * 2.0f / Screen.width - XSize, History[i + 1] / YSize, 0);
            }
        GL.Color(new Color(0, 0.5f, 0.8f, 0.8f));
        for (int i = 0; i < SmoothedHistory.Count - 1; i++) {
            GL.Vertex3(i * XSize * 2.0f / Screen.width - XSize, SmoothedHistory[i] / YSize, 0);
            GL.Vertex3((i + 1) * XSize * 2.0f / Screen.width - XSize, SmoothedHistory[i + 1] / YSize, 0);
        }

        GL.Color(new Color(0, 0, 0.2f, 0.28f));
        // Fixed reference lines at 0, 30, 60 and 120 frames per second.
        GL.Vertex3(-XSize, 0 / YSize, 0);
        GL.Vertex3(XSize, 0 / YSize, 0);
        GL.Color(new Color(0, 1, 0, 0.28f));
        GL.Vertex3(-XSize, 30.0f / YSize, 0);
        GL.Vertex3(XSize, 30.0f / YSize, 0);
        GL.Color(new Color(1, 1, 0, 0.28f));
        GL.Vertex3(-XSize, 60.0f / YSize, 0);
        GL.Vertex3(XSize, 60.0f / YSize, 0);
        GL.Color(new Color(0, 1, 1, 0.28f));
        GL.Vertex3(-XSize, 120.0f / YSize, 0);
        GL.Vertex3(XSize, 120.0f / YSize, 0);
        GL.Color(new Color(1, 1, 1, 0.8f));

        GL.Vertex3(-XSize, TargetFPS / YSize, 0);
        GL.Vertex3(XSize, TargetFPS / YSize, 0);

        GL.Color(new Color(1, 0, 1, 0.8f));
        GL.Vertex3(-XSize, (TargetFPS + CorridorRange) / YSize, 0);
        GL.Vertex3(XSize, (TargetFPS + CorridorRange) / YSize, 0);
        GL.Vertex3(-XSize, (TargetFPS - CorridorRange) / YSize, 0);
        GL.Vertex3(XSize, (TargetFPS - CorridorRange) / YSize, 0);

        GL.End();

        // Shades the band in which no shift happens.
        GL.Begin(GL.QUADS);
        GL.Color(new Color(1, 1, 1, 0.18f));
        GL.Vertex3(-XSize, (TargetFPS + CorridorRange) / YSize, 0);
        GL.Vertex3(XSize, (TargetFPS + CorridorRange) / YSize, 0);
        GL.Vertex3(XSize, (TargetFPS - CorridorRange) / YSize, 0);
        GL.Vertex3(-XSize, (TargetFPS - CorridorRange) / YSize, 0);
        GL.End();
        GL.PopMatrix();

    }

    void OnGUI()
    {
        GUI.Label(new Rect(0,0,400,100),SmootedFps.ToString());
        GUI.Label(new Rect(0,20,400,100),trackerState.ToString());
        GUI.Label(new Rect(0,40,400,100),QualitySettings.names[QualitySettings.GetQualityLevel()]);
        GUI.Label(new Rect(0,60,400,100),"shift in " + (TimeBeforeShift - ShiftTimer).ToString());

    }

}
