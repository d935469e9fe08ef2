// Stand-in for UnityEngine.Time (Unity engine core): the simulated clock. Each Engine.Frame lasts 1/60 s of real time,
// scaled by timeScale for time and deltaTime.
namespace UnityEngine
{
    /// <summary>
    /// The engine clock.
    /// </summary>
    public static class Time
    {
        /// <summary>Length of one frame in real seconds.</summary>
        internal const double FrameLength = 1.0 / 60.0;

        /// <summary>Scaled time since start, in double precision.</summary>
        internal static double scaled;

        /// <summary>Unscaled time since start, in double precision.</summary>
        internal static double realtime;

        private static float scale = 1f;

        /// <summary>Scaled seconds since start (at the beginning of this frame).</summary>
        public static float time => (float)scaled;

        /// <summary>Scaled seconds of the last frame.</summary>
        public static float deltaTime { get; private set; } = (float)FrameLength;

        /// <summary>Unscaled seconds since start.</summary>
        public static float unscaledTime => (float)realtime;

        /// <summary>Unscaled seconds of the last frame.</summary>
        public static float unscaledDeltaTime { get; private set; } = (float)FrameLength;

        /// <summary>Real seconds since start (simulated).</summary>
        public static float realtimeSinceStartup => (float)realtime;

        /// <summary>Frames run since start.</summary>
        public static int frameCount { get; private set; }

        /// <summary>Speed of scaled time (1 normal, 0 paused).</summary>
        public static float timeScale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>Advances the clock by one frame.</summary>
        internal static void Advance()
        {
            frameCount++;
            realtime += FrameLength;
            scaled += FrameLength * scale;
            unscaledDeltaTime = (float)FrameLength;
            deltaTime = (float)(FrameLength * scale);
        }

        /// <summary>Back to the start.</summary>
        internal static void Clear()
        {
            frameCount = 0;
            realtime = 0;
            scaled = 0;
            scale = 1f;
            deltaTime = (float)FrameLength;
            unscaledDeltaTime = (float)FrameLength;
        }
    }
}
