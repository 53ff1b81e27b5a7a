// Stand-in for Unity's Random: a seeded System.Random; int Range excludes max, float Range and value include both ends.
namespace UnityEngine
{
    public sealed class Random
    {
        static int s_Seed = 0;
        static System.Random s_Random = new System.Random(0);

        public static int seed
        {
            get { return s_Seed; }
            set { s_Seed = value; s_Random = new System.Random(value); }
        }

        // [0, 1] inclusive, 24-bit resolution
        public static float value
        {
            get { return s_Random.Next(0x1000001) / 16777216f; }
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return min + (int)(s_Random.NextDouble() * ((long)max - min));
            return max + 1 + (int)(s_Random.NextDouble() * ((long)min - max));
        }
    }
}
