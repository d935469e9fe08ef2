// Stand-in for UnityEngine.Screen and UnityEngine.SleepTimeout (Unity engine core): a fixed 1920x1080 screen.
namespace UnityEngine
{
    /// <summary>
    /// The display: a fixed 1920 x 1080 pixels.
    /// </summary>
    public static class Screen
    {
        /// <summary>Width in pixels (1920).</summary>
        public static int width => 1920;

        /// <summary>Height in pixels (1080).</summary>
        public static int height => 1080;

        /// <summary>Seconds before the screen dims, or a SleepTimeout constant (kept only).</summary>
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    /// <summary>
    /// Constants for Screen.sleepTimeout.
    /// </summary>
    public sealed class SleepTimeout
    {
        /// <summary>Never dim the screen.</summary>
        public const int NeverSleep = -1;

        /// <summary>Use the device's setting.</summary>
        public const int SystemSetting = -2;
    }
}
