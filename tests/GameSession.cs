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
        /// Registers a new account on the Authentication screen and waits for the save slots.
        /// </summary>
        public string Register(string _email = "player@mail.example", string _password = "secret123")
        {
            return Run("wait 3",
                "type \"Canvas/MainPanel/Registration Panel/Fields/Email\" " + _email,
                "type \"Canvas/MainPanel/Registration Panel/Fields/Password\" " + _password,
                "type \"Canvas/MainPanel/Registration Panel/Fields/ConfirmPassword\" " + _password,
                "click Canvas/MainPanel/Registration Panel/SignUp",
                "wait 5");
        }

        /// <summary>
        /// Chooses a save slot (1 to 3) and waits through the loading screen into the Inn.
        /// </summary>
        public string EnterSlot(int _slot = 1)
        {
            return Run("click Canvas/SaveSlots/Slot" + _slot, "wait 8");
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
