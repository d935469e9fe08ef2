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
        /// The game's Assets folder, the copy that the build puts beside the program.
        /// </summary>
        internal static string AssetsFolder()
        {
            return Path.Combine(AppContext.BaseDirectory, "Assets");
        }

        /// <summary>
        /// Copies a folder with everything in it.
        /// </summary>
        internal static void CopyFolder(string _from, string _to)
        {
            Directory.CreateDirectory(_to);
            foreach (string file in Directory.GetFiles(_from))
            {
                File.Copy(file, Path.Combine(_to, Path.GetFileName(file)));
            }
            foreach (string folder in Directory.GetDirectories(_from))
            {
                CopyFolder(folder, Path.Combine(_to, Path.GetFileName(folder)));
            }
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
        /// A new player's first steps: registers, enters slot 1, clicks through the boss slide and
        /// the ferryman's lines, chooses the class (Warrior, Rogue or Mage), Continue, and clicks
        /// through the three-part Inn tutorial, which leaves only the DungeonChoose button clickable.
        /// With a step before the slot, that step runs between the registration and the slot's first
        /// loading (e.g. to write a starting save that the game offers no way to earn by then).
        /// </summary>
        public string PassInnTutorial(string _class = "Warrior", Action _beforeSlot = null)
        {
            string registered = Register();
            _beforeSlot?.Invoke();
            return registered + EnterSlot() + Run(
                "click", "wait 6", "click", "click", "wait 2",
                "click Canvas/ClassChoice/" + _class + "Button", "click Canvas/Continue/button", "wait 25",
                "click", "wait 1", "click Canvas/InnkeeperButton", "wait 3", "click", "wait 1",
                "click Canvas/Innkeeper/ArrowButton", "wait 3", "click", "wait 2");
        }

        /// <summary>
        /// A new player up to the Inn hub with every button clickable: the Inn tutorial, then the
        /// first run that DungeonChoose's tutorial leads into (EnterFirstDungeon), given up at once
        /// from the Options parchment, back to the Inn. Nothing is won or spent on the way.
        /// </summary>
        public string ReachInn(string _class = "Warrior", Action _beforeSlot = null)
        {
            return PassInnTutorial(_class, _beforeSlot) + EnterFirstDungeon() + Run(
                "click Canvas/OptionsParchment/hitbox", "wait 1", "click Canvas/GiveUp/button", "wait 6",
                "click Canvas/Gameover/backToInnHitbox", "wait 8");
        }

        /// <summary>
        /// From the Inn hub into the first dungeon (SpidersCave): DungeonChoose, its tutorial line,
        /// the guided choice and Travel, then the DungeonGame intro slides clicked through, up to the
        /// first room's fight. On a later visit there is no tutorial line and no slide, and those
        /// clicks fall on nothing.
        /// </summary>
        public string EnterFirstDungeon()
        {
            return Run("click Canvas/ToDungeonChoose", "wait 5", "click", "wait 2",
                "click Canvas/SpidersCave", "click Canvas/Travel", "wait 8",
                "click", "wait 1", "click", "wait 1", "click", "wait 5");
        }

        /// <summary>
        /// The decrypted save file of that name (a PlayerDataFileName) in slot 1, or null while there is none.
        /// </summary>
        public string SaveFile(string _name)
        {
            string path = Path.Combine(root, "data", "Save", "Data_0", _name + ".json");
            return File.Exists(path) ? EncryptionHelper.Decrypt(File.ReadAllText(path)) : null;
        }

        /// <summary>
        /// Writes a save file of that name in slot 1, encrypted as the game keeps it: a start that the game offers no
        /// way to earn by then.
        /// </summary>
        public void WriteSaveFile(string _name, string _json)
        {
            string folder = Path.Combine(root, "data", "Save", "Data_0");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, _name + ".json"), EncryptionHelper.Encrypt(_json));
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
