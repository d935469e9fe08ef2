/*
 * Starts the game with a `debug` argument naming one helper and checks the output that helper
 * produces; EffectTest instead sets the static helper list and runs a full session to the first
 * dungeon.
 */
using System;
using System.IO;
using Host;
using Xunit;

namespace Tests
{
    /// <summary>
    /// J47, the debug helpers, each started as `debug HELPER` (on the persistent managers from the AspectRatio scene on).
    /// </summary>
    public class DebugTests
    {
        /// <summary>
        /// Output of a run started with the arguments `debug` and the helper name, driven by the
        /// given commands.
        /// </summary>
        static string Debug(string _helper, params string[] _commands)
        {
            return ToolTests.Start(new[] { "debug", _helper }, _commands);
        }

        [Fact]
        public void FpsShowDrawsTheFrameTime()
        {
            // At 60 frames per second a frame lasts 1000 / 60 ≈ 16.7 ms.
            Assert.Contains("GUI label \"16.7 ms (60 fps)\"", Debug("FpsShow", "wait 2", "show"));
        }

        [Fact]
        public void ConsoleDebugShowsItsHeader()
        {
            Assert.Contains("DoNotDestroy/Debug/Console text=\"DEBUG\\n\"", Debug("ConsoleDebug", "wait 2", "show"));
        }

        [Fact]
        public void ProvaAudioPlaysTheDungeonMusicThenFadesItOut()
        {
            string output = Debug("ProvaAudio", "wait 2", "show", "wait 4", "show");
            // The tag without ", playing" marks the music once it has stopped. It must be found
            // after the start, with a playing tag before it, so the music plays first and then
            // fades.
            int fade = output.IndexOf("[audio DungeonGame_Loop]");
            Assert.True(fade > 0);
            Assert.Contains("[audio DungeonGame_Loop, playing]", output.Substring(0, fade));
        }

        [Fact]
        public void TestingDataLinksTheChosenInstance()
        {
            string output = Debug("testingData=DefaultData", "wait 2");
            Assert.Contains("PlayerData has been successfully linked", output);
            Assert.Contains("GameData has been successfully linked", output);
        }

        [Fact]
        public void EffectTestPlaysItsEffectOnTheAKey()
        {
            // The shipped assets, also when the tests run from an artifacts folder outside the repo.
            string previousAssets = Environment.GetEnvironmentVariable("GAME_ASSETS_DIR");
            // The environment variable and the static helper list are process-wide, so the finally
            // block restores them and other tests still run without the helper.
            Environment.SetEnvironmentVariable("GAME_ASSETS_DIR", GameSession.AssetsFolder());
            Scenes.debugHelpers = new[] { "EffectTest" };
            try
            {
                using (GameSession game = new GameSession())
                {
                    game.ReachInn();
                    game.EnterFirstDungeon();
                    string before = game.Run("show");
                    string during = game.Run("key A", "show");
                    Assert.DoesNotContain("Canvas/Effects/defensePrefab(Clone)", before);
                    Assert.Contains("Canvas/Effects/defensePrefab(Clone)", during);
                }
            }
            finally
            {
                // The list is emptied rather than set back to an earlier value.
                Scenes.debugHelpers = new string[0];
                Environment.SetEnvironmentVariable("GAME_ASSETS_DIR", previousAssets);
            }
        }
    }
}
