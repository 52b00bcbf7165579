// Stand-in for Unity's Random: a static random source backed by System.Random with the members the scripts call.
namespace UnityEngine
{
    public static class Random
    {
        // 2^24: a float has 24 bits of mantissa, so k / 2^24 for k in [0, 2^24] is exact and covers [0, 1].
        private const int ValueSteps = 16777216;

        private static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        // Float in [0, 1], both ends included.
        public static float value
        {
            get { return generator.Next(0, ValueSteps + 1) / (float)ValueSteps; }
        }

        // Integer in [min, max); returns min when max <= min.
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return generator.Next(min, max);
        }

        // Float in [min, max], both ends included.
        public static float Range(float min, float max)
        {
            float result = min + (max - min) * value;
            // Keep float rounding from stepping just outside the requested range.
            if (min <= max)
            {
                return Mathf.Clamp(result, min, max);
            }
            return Mathf.Clamp(result, max, min);
        }

        // Uniformly distributed point inside (or on) the unit sphere.
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 point = new Vector3(value * 2f - 1f, value * 2f - 1f, value * 2f - 1f);
                    if (point.sqrMagnitude <= 1f)
                    {
                        return point;
                    }
                }
            }
        }
    }
}
