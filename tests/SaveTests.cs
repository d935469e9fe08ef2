/*
 * Drives whole game sessions through scripted UI commands (click, type, wait, show). Each test
 * checks the printed screen, the per-slot JSON files under the data folder and the server's
 * store.json. Restart disposes a session and boots another on the same root, so a test can check
 * what survives into a second run. The tests treat the on-screen Slot2 as the Data_1 folder on
 * disk. Some tests also change the platform or environment variables to cover offline logout,
 * Linux single-tap quitting and a relocated data folder.
 */
using System;
using System.IO;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Save slots, the loading screen, the save files, cloud sync, log out, quit and deleting every save.
    /// </summary>
    public class SaveTests
    {
        /// <summary>
        /// Boots a second run of the game on the same folders (the first one ended).
        /// </summary>
        static GameSession Restart(GameSession _previous, string _platform = null)
        {
            // The old session is disposed before the new one is built on its root, so the second
            // run sees exactly the files and server store the first left behind; the platform is
            // not copied over, so a restart without one passes null.
            _previous.Dispose();
            return new GameSession(_platform, _previous.root);
        }

        static string SlotFile(GameSession _game, int _slot, string _file)
        {
            // Example: slot 1 and "PlayerAbilities" give
            // root/data/Save/Data_1/PlayerAbilities.json.
            return Path.Combine(_game.root, "data", "Save", "Data_" + _slot, _file + ".json");
        }

        static string Store(GameSession _game)
        {
            // Returns the raw store text, so tests assert on substrings instead of parsing it.
            return File.ReadAllText(Path.Combine(_game.root, "server", "store.json"));
        }

        [Fact]
        public void ChoosingASlotShowsALoadingTipThenTheInnOnThatSlot()
        {
            using (GameSession game = new GameSession())
            {
                game.Register();
                // The 1.2 second wait lands mid-load, when the tip should be on screen and the Inn
                // not yet shown.
                string loading = game.Run("click Canvas/SaveSlots/Slot2", "wait 1.2", "show");
                Assert.Contains("Canvas/Tips", loading);
                // The regex needs the tip text to begin with a capital letter, so an empty tip
                // fails.
                Assert.Matches("Canvas/Tips\\S* text=\"[A-Z]", loading);
                string inn = game.Run("wait 8", "show");
                Assert.Contains("Canvas/ClassChoice", inn);
                // Clicking Slot2 must write to Data_1 and leave Data_0 untouched.
                Assert.True(File.Exists(SlotFile(game, 1, "PlayerAbilities")));
                Assert.False(File.Exists(SlotFile(game, 0, "PlayerAbilities")));
            }
        }

        [Fact]
        public void AChosenClassIsSavedPushedAndShownOnItsSlot()
        {
            GameSession game = new GameSession();
            game.ReachInn("Mage");
            foreach (string file in new[] { "PlayerStats", "PlayerAbilities", "InnData" })
            {
                Assert.True(File.Exists(SlotFile(game, 0, file)), file);
            }
            // Mage is expected as classChoice 2; the doubled escaping shows each slot file is kept
            // in the store as a JSON string inside the JSON.
            string store = Store(game);
            Assert.Contains("\"0\": {", store);
            Assert.Contains("\"Count\":", store);
            Assert.Contains("\"PlayerStats\":", store);
            Assert.Contains("\\\"classChoice\\\":2", store);
            // Reassigning game inside using makes the restarted session the one disposed at the
            // end; Restart already disposed the first.
            using (game = Restart(game))
            {
                string screen = game.Run("wait 5", "show");
                // A fresh class save shows 0% and Lv. 1 on the first slot card, while the second
                // card stays empty.
                Assert.Contains("Canvas/SaveSlots/Slot1/FirstRow/Completion text=\"0%\"", screen);
                Assert.Contains("Canvas/SaveSlots/Slot1/LevelRow/Level text=\"Lv. 1\"", screen);
                Assert.DoesNotContain("Canvas/SaveSlots/Slot1/Empty", screen);
                Assert.Contains("Canvas/SaveSlots/Slot2/Empty", screen);
            }
        }

        [Fact]
        public void SavedProgressLoadsBackIntoTheInn()
        {
            GameSession game = new GameSession();
            game.ReachInn();
            using (game = Restart(game))
            {
                // Both outputs are joined so that neither an unreadable-file message nor the
                // new-game boss slides may appear anywhere during loading.
                string all = game.Run("wait 5") + game.EnterSlot();
                Assert.DoesNotContain("is unreadable", all);
                Assert.DoesNotContain("Start boss slides", all);
                Assert.Contains("Canvas/InnkeeperButton", game.Run("show"));
            }
        }

        [Fact]
        public void LoggingInOnANewDeviceWritesTheCloudSaveIntoTheLocalFiles()
        {
            GameSession game = new GameSession();
            game.ReachInn("Rogue");
            // Removing the whole local data folder leaves the server store as the only copy of the
            // save.
            Directory.Delete(Path.Combine(game.root, "data"), true);
            using (game = Restart(game))
            {
                string screen = game.Run("wait 3", "click Canvas/MainPanel/Registration Panel/ToLogin", "wait 1",
                    "type \"Canvas/MainPanel/Login Panel/Fields/Email\" player@mail.example",
                    "type \"Canvas/MainPanel/Login Panel/Fields/Password\" secret123",
                    "click Canvas/MainPanel/Login Panel/SignIn", "wait 5", "show");
                // These files can only come back from the cloud save pulled at login.
                Assert.True(File.Exists(SlotFile(game, 0, "PlayerStats")));
                Assert.True(File.Exists(SlotFile(game, 0, "InnData")));
                Assert.Contains("Canvas/SaveSlots/Slot1/FirstRow/Completion text=\"0%\"", screen);
                Assert.Contains("Canvas/SaveSlots/Slot2/Empty", screen);
            }
        }

        [Fact]
        public void LogOutAsksTwiceThenPushesLogsOutAndDeletesTheSaves()
        {
            using (GameSession game = new GameSession("WindowsPlayer"))
            {
                game.ReachInn();
                // The first tap only asks for confirmation, so the Save folder must still be
                // there.
                string screen = game.Run("click Canvas/ErrorFeedback/logoutBtn", "wait 1", "show");
                Assert.Contains("Canvas/ErrorFeedback/scrollText text=\"Log out?\\nClick again to confirm.\"", screen);
                Assert.True(Directory.Exists(Path.Combine(game.root, "data", "Save")));
                // The second tap finishes the logout, returns to the registration panel and
                // removes the Save folder.
                screen = game.Run("click Canvas/ErrorFeedback/logoutBtn", "wait 5", "show");
                Assert.Contains("Canvas/MainPanel/Registration Panel alpha=1", screen);
                Assert.False(Directory.Exists(Path.Combine(game.root, "data", "Save")));
                string store = Store(game);
                // The device is gone from the store, and Count 2 records the push made during
                // logout.
                Assert.DoesNotContain("\"device-1\"", store);
                Assert.Contains("\"Count\": \"2\"", store);
                // On Windows, logging out does not quit the game.
                Assert.False(Engine.QuitRequested);
            }
        }

        [Fact]
        public void LogOutOnLinuxLogsOutAtOnceAndQuits()
        {
            using (GameSession game = new GameSession())
            {
                game.ReachInn();
                // No platform is given here; a single tap with no confirmation is enough, and the
                // game also quits.
                game.Run("click Canvas/ErrorFeedback/logoutBtn", "wait 5");
                Assert.False(Directory.Exists(Path.Combine(game.root, "data", "Save")));
                Assert.DoesNotContain("\"device-1\"", Store(game));
                Assert.True(Engine.QuitRequested);
            }
        }

        [Fact]
        public void LogOutOfflineKeepsTheSavesAndTheNextLogInPushesTheNewerLocalSave()
        {
            GameSession game = new GameSession("WindowsPlayer");
            game.ReachInn();
            Environment.SetEnvironmentVariable("GAME_INTERNET", "none");
            // Without internet the confirmed logout fails with Connection lost.
            string screen = game.Run("click Canvas/ErrorFeedback/logoutBtn", "wait 1", "click Canvas/ErrorFeedback/logoutBtn", "wait 2.5", "show");
            Assert.Contains("Canvas/ErrorFeedback/scrollText text=\"Connection lost.\"", screen);
            // Two seconds later the logout button is shown again as a button.
            Assert.Contains("Canvas/ErrorFeedback/logoutBtn [button]", game.Run("wait 2", "show"));
            Assert.True(File.Exists(SlotFile(game, 0, "PlayerStats")));
            // Nothing was pushed: Count stays 1 and the local save remains.
            Assert.Contains("\"Count\": \"1\"", Store(game));
            using (game = Restart(game))
            {
                game.Run("wait 5");
                // The restarted session is expected to push the newer local save without any
                // input, raising Count to 2.
                Assert.Contains("\"Count\": \"2\"", Store(game));
            }
        }

        /// <summary>
        /// Logs out of the Inn (confirming the second tap), then logs in again by hand.
        /// </summary>
        static void LogOutAndBackIn(GameSession _game)
        {
            // Waits five seconds after each step that talks to the server before going on.
            _game.Run("click Canvas/ErrorFeedback/logoutBtn", "wait 1", "click Canvas/ErrorFeedback/logoutBtn", "wait 5",
                "click Canvas/MainPanel/Registration Panel/ToLogin", "wait 1",
                "type \"Canvas/MainPanel/Login Panel/Fields/Email\" player@mail.example",
                "type \"Canvas/MainPanel/Login Panel/Fields/Password\" secret123",
                "click Canvas/MainPanel/Login Panel/SignIn", "wait 5");
        }

        [Fact]
        public void AnEmptySlotStartsFreshAfterTwoLogOuts()
        {
            using (GameSession game = new GameSession("WindowsPlayer"))
            {
                game.ReachInn();
                // The first round enters slot 1; the second logout removes the local saves again
                // before slot 2 is tried.
                LogOutAndBackIn(game);
                game.EnterSlot();
                LogOutAndBackIn(game);
                // Slot 2 holds no save: it starts at the boss slides, not with slot 1's progress.
                Assert.Contains("Start boss slides", game.EnterSlot(2));
            }
        }

        [Theory]
        [InlineData("WindowsPlayer", 2)]
        [InlineData("LinuxPlayer", 1)]
        public void QuitInTheInnAsksTwiceExceptOnLinux(string _platform, int _taps)
        {
            using (GameSession game = new GameSession(_platform))
            {
                game.ReachInn();
                string screen = game.Run("click Canvas/ErrorFeedback/quitBtn", "wait 2", "show");
                // Equal ties quitting to the tap count: Linux quits on the first tap, Windows must
                // not quit yet.
                Assert.Equal(_taps == 1, Engine.QuitRequested);
                if (_taps == 2)
                {
                    Assert.Contains("Canvas/ErrorFeedback/scrollText text=\"Quit?\\nClick again to confirm.\"", screen);
                    // The confirming second tap is what makes Windows quit.
                    game.Run("click Canvas/ErrorFeedback/quitBtn", "wait 2");
                    Assert.True(Engine.QuitRequested);
                }
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DeleteAllSavesEmptiesTheDataFolderAndNothingBesideIt(bool _otherProduct)
        {
            using (GameSession game = new GameSession())
            {
                string company = Path.Combine(game.root, "company");
                // Moving the data folder into a shared parent lets a sibling folder check that the
                // reset stays inside data.
                Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(company, "data"));
                game.Register();
                // Registering writes Credentials.txt into Data_0, giving the reset something to
                // delete.
                Assert.True(File.Exists(Path.Combine(company, "data", "Save", "Data_0", "Credentials.txt")));
                if (_otherProduct)
                {
                    Directory.CreateDirectory(Path.Combine(company, "other"));
                    File.WriteAllText(Path.Combine(company, "other", "save.txt"), "another product's save");
                }
                string log = game.Run("click Canvas/ResetData");
                Assert.Contains("Save data has been deleted", log);
                // The data folder remains but is empty, a sibling survives when it exists and the
                // server store is kept.
                Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(company, "data")));
                Assert.Equal(_otherProduct, File.Exists(Path.Combine(company, "other", "save.txt")));
                Assert.True(File.Exists(Path.Combine(game.root, "server", "store.json")));
                // A second reset finds nothing and says so.
                Assert.Contains("There's no save to delete", game.Run("click Canvas/ResetData"));
            }
        }
    }
}
