// Stand-in for UnityEngine.Application, RuntimePlatform and NetworkReachability (Unity engine core):
// the player's data folder, platform and network state come from settings (GAME_DATA_DIR, GAME_PLATFORM, GAME_INTERNET).
using System;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// The running player.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// The data folder: env GAME_DATA_DIR, default temp/card-dungeon/data; created when read.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetTempPath(), "card-dungeon", "data");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// The platform: env GAME_PLATFORM, a RuntimePlatform member name, default LinuxPlayer.
        /// </summary>
        public static RuntimePlatform platform
        {
            get
            {
                string name = Environment.GetEnvironmentVariable("GAME_PLATFORM");
                return string.IsNullOrEmpty(name) ? RuntimePlatform.LinuxPlayer : Enum.Parse<RuntimePlatform>(name, true);
            }
        }

        /// <summary>
        /// The network: env GAME_INTERNET "none" gives NotReachable, anything else (default) ReachableViaLocalAreaNetwork.
        /// </summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                string value = Environment.GetEnvironmentVariable("GAME_INTERNET");
                return string.Equals(value, "none", StringComparison.OrdinalIgnoreCase) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }

        /// <summary>
        /// False while the edit-mode tools run (Engine.EditMode).
        /// </summary>
        public static bool isPlaying => !Engine.EditMode;

        /// <summary>
        /// The wanted frame rate (kept only).
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Whether the player runs when unfocused (kept only).
        /// </summary>
        public static bool runInBackground { get; set; }

        /// <summary>
        /// Asks the player to quit: sets Engine.QuitRequested.
        /// </summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }

        /// <summary>
        /// Prints the URL to the console in place of opening a browser.
        /// </summary>
        public static void OpenURL(string _url)
        {
            Console.Out.WriteLine("OpenURL: " + _url);
        }
    }

    /// <summary>
    /// The platforms a player runs on.
    /// </summary>
    public enum RuntimePlatform
    {
        /// <summary>macOS editor.</summary>
        OSXEditor = 0,

        /// <summary>macOS player.</summary>
        OSXPlayer = 1,

        /// <summary>Windows player.</summary>
        WindowsPlayer = 2,

        /// <summary>Windows editor.</summary>
        WindowsEditor = 7,

        /// <summary>iOS player.</summary>
        IPhonePlayer = 8,

        /// <summary>Android player.</summary>
        Android = 11,

        /// <summary>Linux player.</summary>
        LinuxPlayer = 13,

        /// <summary>Linux editor.</summary>
        LinuxEditor = 16,

        /// <summary>WebGL player.</summary>
        WebGLPlayer = 17,
    }

    /// <summary>
    /// Whether the network can be reached.
    /// </summary>
    public enum NetworkReachability
    {
        /// <summary>No network.</summary>
        NotReachable,

        /// <summary>Through the carrier's data network.</summary>
        ReachableViaCarrierDataNetwork,

        /// <summary>Through WiFi or cable.</summary>
        ReachableViaLocalAreaNetwork,
    }
}
