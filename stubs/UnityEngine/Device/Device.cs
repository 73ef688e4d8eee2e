// Engine stand-in: the device's hardware, quality levels and full-screen video; their values come with the device issues.
using System;

namespace UnityEngine
{
    public enum FullScreenMovieControlMode { Hidden = 3 }

    public enum FullScreenMovieScalingMode { AspectFit = 1 }

    /// <summary>No video is shown here: the request is logged.</summary>
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Debug.Log("Handheld.PlayFullScreenMovie " + path);
            return true;
        }
    }

    public static class SystemInfo
    {
        public static int processorCount { get { throw new NotImplementedException(); } }

        /// <summary>In MHz.</summary>
        public static int processorFrequency { get { throw new NotImplementedException(); } }

        /// <summary>In megabytes.</summary>
        public static int systemMemorySize { get { throw new NotImplementedException(); } }
    }

    public static class QualitySettings
    {
        public static string[] names { get { throw new NotImplementedException(); } }

        public static int GetQualityLevel() { throw new NotImplementedException(); }

        public static void SetQualityLevel(int index) { throw new NotImplementedException(); }
    }
}
