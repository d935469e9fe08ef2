// Stand-in for UnityEngine.ParticleSystem (Unity particles): emits nothing; keeps whether it plays and its main settings.
namespace UnityEngine
{
    /// <summary>
    /// A particle system that only keeps its state.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        private MinMaxCurve startLifetime = new MinMaxCurve(5f);

        /// <summary>True after Play until Stop.</summary>
        public bool isPlaying { get; private set; }

        /// <summary>True until Play, and after Stop.</summary>
        public bool isStopped => !isPlaying;

        /// <summary>The main settings, written through to this system.</summary>
        public MainModule main => new MainModule(this);

        /// <summary>Starts emitting.</summary>
        public void Play() => isPlaying = true;

        /// <summary>Stops emitting.</summary>
        public void Stop() => isPlaying = false;

        /// <summary>
        /// The main settings of a particle system.
        /// </summary>
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem _system)
            {
                system = _system;
            }

            /// <summary>How long each particle lives.</summary>
            public MinMaxCurve startLifetime
            {
                get => system.startLifetime;
                set => system.startLifetime = value;
            }
        }

        /// <summary>
        /// A value that is a constant or a random pick between two constants.
        /// </summary>
        public struct MinMaxCurve
        {
            /// <summary>The lower bound (or the constant).</summary>
            public float constantMin;

            /// <summary>The upper bound (or the constant).</summary>
            public float constantMax;

            /// <summary>A constant.</summary>
            public MinMaxCurve(float _constant)
            {
                constantMin = _constant;
                constantMax = _constant;
            }

            /// <summary>A random pick between two constants.</summary>
            public MinMaxCurve(float _min, float _max)
            {
                constantMin = _min;
                constantMax = _max;
            }

            /// <summary>A constant.</summary>
            public static implicit operator MinMaxCurve(float _constant) => new MinMaxCurve(_constant);
        }
    }
}
