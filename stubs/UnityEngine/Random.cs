// Stand-in for UnityEngine.Random (Unity engine core): random numbers from System.Random.
namespace UnityEngine
{
    /// <summary>
    /// Random numbers.
    /// </summary>
    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// An int in [min, max) (min when max is not above min).
        /// </summary>
        public static int Range(int _minInclusive, int _maxExclusive)
        {
            return _maxExclusive > _minInclusive ? generator.Next(_minInclusive, _maxExclusive) : _minInclusive;
        }

        /// <summary>
        /// A float in [min, max].
        /// </summary>
        public static float Range(float _minInclusive, float _maxInclusive)
        {
            return _minInclusive + (_maxInclusive - _minInclusive) * value;
        }

        /// <summary>
        /// A float in [0, 1].
        /// </summary>
        public static float value => (float)(generator.Next(0, 16777217) / 16777216.0);
    }
}
