// Engine stand-in: simulated time, a fixed frame of 1/30 s scaled by timeScale, so runs repeat exactly.
namespace UnityEngine
{
    public static class Time
    {
        internal const float frameLength = 1f / 30f;
        internal static float fixedAccumulator;
        static bool inFixedStep;
        static float frameTime, frameDelta, fixedStepTime;

        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float time { get { return inFixedStep ? fixedStepTime : frameTime; } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }

        internal static void Reset()
        {
            timeScale = 1f; fixedDeltaTime = 0.02f; frameCount = 0;
            unscaledDeltaTime = unscaledTime = frameTime = frameDelta = fixedStepTime = fixedAccumulator = 0f;
            inFixedStep = false;
        }

        internal static void BeginFrame()
        {
            frameCount++;
            // Each frame lasts exactly 1/30 s here, unlike Unity, where unscaledDeltaTime is the
            // measured real time of the last frame.
            unscaledDeltaTime = frameLength;
            unscaledTime += frameLength;
            frameDelta = frameLength * timeScale;
            frameTime += frameDelta;
        }

        internal static void BeginFixedStep() { fixedStepTime += fixedDeltaTime; inFixedStep = true; }

        internal static void EndFixedStep() { inFixedStep = false; }
    }
}
