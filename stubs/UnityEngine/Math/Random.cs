// Stand-in for the engine: UnityEngine.Random, one shared generator, repeatable via InitState(seed).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        /// <summary>Reseeds the shared generator so a run can be repeated.</summary>
        public static void InitState(int seed) { rng = new System.Random(seed); }

        /// <summary>Uniform float in [0, 1], both ends included.</summary>
        public static float value => rng.Next(0, (1 << 24) + 1) / (float)(1 << 24);

        /// <summary>Integer in [min, max) (max excluded); min when equal; in (max, min] when min > max.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            if (minInclusive < maxExclusive) return (int)(minInclusive + (long)(rng.NextDouble() * ((long)maxExclusive - minInclusive)));
            return (int)(minInclusive - (long)(rng.NextDouble() * ((long)minInclusive - maxExclusive)));
        }

        /// <summary>Float in [min, max], both ends included.</summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * value;

        /// <summary>Uniform point inside the unit ball (rejection sampling).</summary>
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    var p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }
    }
}
