using System;
using System.IO;
using Host;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The game started as a user starts it: the host's scene table, build index 0, and typed commands,
    /// on a fresh data folder and server folder of its own.
    /// </summary>
    public sealed class GameSession : IDisposable
    {
        /// <summary>
        /// The session's own folder, holding the data folder and the server stand-in's folder.
        /// </summary>
        public readonly string root;

        /// <summary>
        /// Boots the game on fresh folders; with a platform name, on that platform.
        /// </summary>
        public GameSession(string _platform = null, string _root = null)
        {
            root = _root ?? Path.Combine(Path.GetTempPath(), "card-dungeon-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(root, "data"));
            Environment.SetEnvironmentVariable("GAMESPARKS_DIR", Path.Combine(root, "server"));
            Environment.SetEnvironmentVariable("GAME_PLATFORM", _platform);
            Environment.SetEnvironmentVariable("GAME_INTERNET", null);
            Environment.SetEnvironmentVariable("GAMESPARKS_DEVICE", null);
            Engine.Reset();
            Scenes.RegisterAll();
            Engine.Boot(0);
            Engine.Frame();
        }

        /// <summary>
        /// Runs typed commands, one a line, and returns what the game printed meanwhile.
        /// </summary>
        public string Run(params string[] _lines)
        {
            TextWriter previous = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                foreach (string line in _lines)
                {
                    Program.Run(line);
                }
            }
            finally
            {
                Console.SetOut(previous);
            }
            return output.ToString();
        }

        /// <summary>
        /// Ends the session: every object destroyed, the settings back to their defaults.
        /// </summary>
        public void Dispose()
        {
            Engine.Reset();
            Environment.SetEnvironmentVariable("GAME_PLATFORM", null);
        }
    }
}
