// Stands in for Unity's Random (not the real engine): Range(int) excludes max, Range(float)
// includes it, InitState(seed) makes the rolls repeatable.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : rng.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * (rng.Next(0, 1 << 24) / (float)((1 << 24) - 1));
        }
    }
}
