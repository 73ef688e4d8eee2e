// Engine stand-in: full-screen video (the device's hardware and quality levels are in DeviceSettings.cs).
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
}
