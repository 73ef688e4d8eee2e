// Engine stand-in: UnityEngine.Random, deterministic (one System.Random with a fixed seed, so runs repeat).
namespace UnityEngine
{
    public static class Random
    {
        private const int FixedSeed = 12345;
        private static System.Random generator = new System.Random(FixedSeed);

        internal static void Reset() { generator = new System.Random(FixedSeed); }

        // A value between min and max.
        public static float Range(float min, float max)
        {
            float t = (float)generator.NextDouble();
            return min + (max - min) * t;
        }

        // max is excluded (unless min == max); with max < min the result lies in (max, min].
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return (int)(min + (long)(generator.NextDouble() * ((long)max - min)));
            return (int)(min - (long)(generator.NextDouble() * ((long)min - max)));
        }

        // A point drawn uniformly from the ball of radius 1.
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    float x = (float)(generator.NextDouble() * 2.0 - 1.0);
                    float y = (float)(generator.NextDouble() * 2.0 - 1.0);
                    float z = (float)(generator.NextDouble() * 2.0 - 1.0);
                    if (x * x + y * y + z * z <= 1f) return new Vector3(x, y, z);
                }
            }
        }
    }
}
