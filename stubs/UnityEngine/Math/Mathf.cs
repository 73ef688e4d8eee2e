// Engine stand-in: Mathf, computed for real (float math, the engine's rounding and damping rules).
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = 3.14159274f;
        public const float Infinity = float.PositiveInfinity;
        public const float NegativeInfinity = float.NegativeInfinity;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public static readonly float Epsilon = float.Epsilon;

        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int value) { return Math.Abs(value); }

        // The engine's Sign gives 1 for zero.
        public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Min(params float[] values)
        {
            if (values == null || values.Length == 0) return 0f;
            float m = values[0];
            for (int i = 1; i < values.Length; i++) if (values[i] < m) m = values[i];
            return m;
        }
        public static int Min(params int[] values)
        {
            if (values == null || values.Length == 0) return 0;
            int m = values[0];
            for (int i = 1; i < values.Length; i++) if (values[i] < m) m = values[i];
            return m;
        }

        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Max(params float[] values)
        {
            if (values == null || values.Length == 0) return 0f;
            float m = values[0];
            for (int i = 1; i < values.Length; i++) if (values[i] > m) m = values[i];
            return m;
        }
        public static int Max(params int[] values)
        {
            if (values == null || values.Length == 0) return 0;
            int m = values[0];
            for (int i = 1; i < values.Length; i++) if (values[i] > m) m = values[i];
            return m;
        }

        public static float Clamp(float value, float min, float max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }
        public static int Clamp(int value, int min, int max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }
        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float LerpUnclamped(float a, float b, float t) { return a + (b - a) * t; }
        public static float InverseLerp(float a, float b, float value)
        {
            if (a == b) return 0f;
            return Clamp01((value - a) / (b - a));
        }

        public static float LerpAngle(float a, float b, float t)
        {
            return a + DeltaAngle(a, b) * Clamp01(t);
        }

        // Shortest signed difference from current to target, in (-180, 180].
        public static float DeltaAngle(float current, float target)
        {
            float d = Repeat(target - current, 360f);
            if (d > 180f) d -= 360f;
            return d;
        }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            float diff = target - current;
            if (Math.Abs(diff) <= maxDelta) return target;
            return current + Sign(diff) * maxDelta;
        }

        public static float Repeat(float t, float length)
        {
            return Clamp(t - Floor(t / length) * length, 0f, length);
        }

        public static float PingPong(float t, float length)
        {
            float r = Repeat(t, length * 2f);
            return length - Math.Abs(r - length);
        }

        public static float SmoothStep(float from, float to, float t)
        {
            float s = Clamp01(t);
            s = s * s * (3f - 2f * s);
            return from + (to - from) * s;
        }

        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            return SmoothDamp(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime);
        }

        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed)
        {
            return SmoothDamp(current, target, ref currentVelocity, smoothTime, maxSpeed, Time.deltaTime);
        }

        // A critically damped spring: omega = 2 / smoothTime, its decay exp(-omega dt) taken as the
        // rational approximation 1 / (1 + x + 0.48 x^2 + 0.235 x^3). The distance to the target is
        // capped at maxSpeed * smoothTime, and the result never passes the target.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
        {
            float st = Max(0.0001f, smoothTime);
            float omega = 2f / st;
            float x = omega * deltaTime;
            float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);

            float goal = target;
            float maxOffset = maxSpeed * st;
            float offset = Clamp(current - target, -maxOffset, maxOffset);
            float shiftedTarget = current - offset;

            float impulse = (currentVelocity + omega * offset) * deltaTime;
            currentVelocity = (currentVelocity - omega * impulse) * decay;
            float result = shiftedTarget + (offset + impulse) * decay;

            bool headingUp = goal - current > 0f;
            if (headingUp == (result > goal))
            {
                result = goal;
                currentVelocity = deltaTime > 0f ? (result - goal) / deltaTime : 0f;
            }
            return result;
        }

        public static bool Approximately(float a, float b)
        {
            return Math.Abs(b - a) < Math.Max(1e-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
        }

        public static float Floor(float f) { return MathF.Floor(f); }
        public static float Ceil(float f) { return MathF.Ceiling(f); }
        // The engine rounds halves to even, as System.Math.Round does.
        public static float Round(float f) { return MathF.Round(f); }
        public static int FloorToInt(float f) { return (int)MathF.Floor(f); }
        public static int CeilToInt(float f) { return (int)MathF.Ceiling(f); }
        public static int RoundToInt(float f) { return (int)MathF.Round(f); }

        public static float Sqrt(float f) { return MathF.Sqrt(f); }
        public static float Pow(float f, float p) { return MathF.Pow(f, p); }
        public static float Exp(float power) { return MathF.Exp(power); }
        public static float Log(float f) { return MathF.Log(f); }
        public static float Log(float f, float p) { return MathF.Log(f, p); }
        public static float Sin(float f) { return MathF.Sin(f); }
        public static float Cos(float f) { return MathF.Cos(f); }
        public static float Tan(float f) { return MathF.Tan(f); }
        public static float Asin(float f) { return MathF.Asin(f); }
        public static float Acos(float f) { return MathF.Acos(f); }
        public static float Atan(float f) { return MathF.Atan(f); }
        public static float Atan2(float y, float x) { return MathF.Atan2(y, x); }

        // 2D gradient noise: each integer lattice point gets a pseudo-random unit gradient out of
        // eight (from an integer hash of its coordinates); the noise is the quintic-faded blend of
        // the four corner contributions. Its range, +-sqrt(2)/2, is mapped onto [0, 1], so lattice
        // points give 0.5 and the noise is the same on every run.
        public static float PerlinNoise(float x, float y)
        {
            double fx = Math.Floor(x), fy = Math.Floor(y);
            int ix = (int)(long)fx, iy = (int)(long)fy;
            double dx = x - fx, dy = y - fy;

            double n00 = Corner(ix, iy, dx, dy);
            double n10 = Corner(ix + 1, iy, dx - 1.0, dy);
            double n01 = Corner(ix, iy + 1, dx, dy - 1.0);
            double n11 = Corner(ix + 1, iy + 1, dx - 1.0, dy - 1.0);

            double u = Fade(dx), v = Fade(dy);
            double nx0 = n00 + (n10 - n00) * u;
            double nx1 = n01 + (n11 - n01) * u;
            double n = nx0 + (nx1 - nx0) * v;

            // The result is clamped to [0, 1] and comes from this hash of the lattice, unlike
            // Unity's PerlinNoise, which can return values slightly below 0 or above 1 and gives
            // different values at the same point.
            double result = 0.5 + n / Math.Sqrt(2.0);
            if (result < 0.0) result = 0.0;
            if (result > 1.0) result = 1.0;
            return (float)result;
        }

        private static double Fade(double t)
        {
            return t * t * t * (t * (t * 6.0 - 15.0) + 10.0);
        }

        private static double Corner(int ix, int iy, double dx, double dy)
        {
            unchecked
            {
                uint h = (uint)ix * 0x8DA6B343u ^ (uint)iy * 0xD8163841u;
                h ^= h >> 15;
                h *= 0x2C1B3C6Du;
                h ^= h >> 12;
                h *= 0x297A2D39u;
                h ^= h >> 15;
                double angle = (h & 7u) * (Math.PI / 4.0);
                return Math.Cos(angle) * dx + Math.Sin(angle) * dy;
            }
        }
    }

    // Formats numbers as the engine's runtime does: invariant culture, and no minus sign on a value
    // that rounds to zero ("0.0", not "-0.0").
    internal static class MathText
    {
        internal static string Num(float v, string format)
        {
            string s = v.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
            if (s.Length > 1 && s[0] == '-')
            {
                for (int i = 1; i < s.Length; i++)
                {
                    char c = s[i];
                    if (c != '0' && c != '.') return s;
                }
                return s.Substring(1);
            }
            return s;
        }
    }
}
