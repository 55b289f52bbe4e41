// Stand-in for UnityEngine.Random: one System.Random that InitState replaces, so runs can be repeated.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        public static void InitState(int seed)
        {
            s_Random = new System.Random(seed);
        }

        // 0 to 1, both included.
        public static float value
        {
            get { return s_Random.Next(0, int.MaxValue) / (float)(int.MaxValue - 1); }
        }

        // max excluded; min when max <= min.
        public static int Range(int min, int max)
        {
            return max <= min ? min : s_Random.Next(min, max);
        }

        // Both ends included.
        public static float Range(float min, float max)
        {
            float t = value;
            return t >= 1f ? max : min + (max - min) * t;
        }
    }
}
