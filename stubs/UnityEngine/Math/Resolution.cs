// Engine stand-in: Resolution, a screen size in pixels.
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Resolution
    {
        public int width;
        public int height;

        public override bool Equals(object other)
        {
            if (!(other is Resolution)) return false;
            Resolution r = (Resolution)other;
            return width == r.width && height == r.height;
        }

        public override int GetHashCode() { return HashCode.Combine(width, height); }

        public override string ToString()
        {
            // The engine's text also ends with the refresh rate.
            return string.Format(CultureInfo.InvariantCulture, "{0} x {1}", width, height);
        }
    }
}
