/*
 * Tests choosing a dungeon on the DungeonChoose map, paying for entry, and resetting a dungeon's
 * completion. LaterPlayer builds most sessions: it reaches the Inn, then edits the loaded data
 * through EventManager requests. Because the map reads that data when it is entered, each of these
 * tests clicks ToDungeonChoose only after that setup and after any edits of its own. Results are
 * checked both in the map's show output and in the saved DungeonSettings, SecretDungeonSettings,
 * DungeonChooseData and PlayerEconomy files, read through Statistic.
 */
using System.Text.Json;
using Package.EventManager;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Choosing and entering a dungeon (J29) and resetting a dungeon's progress (J30) on the
    /// DungeonChoose map.
    /// </summary>
    public class DungeonChooseTests
    {
        /// <summary>
        /// One dungeon's saved statistic: DungeonSettings (common) or SecretDungeonSettings, by index.
        /// </summary>
        static JsonElement Statistic(GameSession _game, string _file, int _index)
        {
            // Parses the whole save file and indexes its Items array by position. The tests pass 0
            // for SpidersCave and 1 for GoblinsPlain in the common file, and 0 for the single
            // secret dungeon.
            return JsonDocument.Parse(_game.SaveFile(_file)).RootElement.GetProperty("Items")[_index];
        }

        /// <summary>
        /// A player at the Inn hub whose save is further on: the DungeonChoose tutorial done, the
        /// given common dungeons unlocked and this much gold. Set on the loaded save, as a later save
        /// would hold it; the map reads it when it is entered.
        /// </summary>
        static GameSession LaterPlayer(int _gold, params DungeonName[] _unlocked)
        {
            // The session is returned undisposed; each caller disposes of it with its using block.
            GameSession game = new GameSession();
            game.ReachInn();
            // The tutorial flag is set so the map opens without the first-visit guide that
            // FirstVisitTutorialGuidesIntoTheFirstDungeon walks through.
            EventManager.Invoke<DungeonChooseData>(Topic.DungeonChooseDataReferenceRequest).DungeonChooseTutorialIsCompleted = true;
            foreach (DungeonName dungeon in _unlocked)
            {
                EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, (int)dungeon).Unlocked = true;
            }
            // The count includes the first dungeon, which is open from the start, so it matches
            // the unlocked flags. A lower count makes the map play the unlock sequence on entry,
            // as NewlyUnlockedDungeonPlaysTheUnlockSequence shows by setting it back to 1.
            EventManager.Invoke<DungeonChooseData>(Topic.DungeonChooseDataReferenceRequest).NumberOfUnlockedDungeons = 1 + _unlocked.Length;
            // Gold is set after ReachInn, so the map's gold text and the entry charge start from
            // this value.
            EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).CurrentGold = _gold;
            return game;
        }

        [Fact]
        public void FirstVisitTutorialGuidesIntoTheFirstDungeon()
        {
            using (GameSession game = new GameSession())
            {
                game.PassInnTutorial();
                string map = game.Run("click Canvas/ToDungeonChoose", "wait 5", "show");
                // The first visit opens on the tutorial text, with Travel disabled until a dungeon
                // is chosen.
                Assert.Contains("Canvas/Tutorial/textComponent text=\"Scegli un dungeon e parti.\"", map);
                Assert.Contains("Canvas/Travel [button, not interactable]", map);

                // A bare click advances the tutorial, which leaves only SpidersCave clickable.
                string guided = game.Run("click", "wait 2", "show");
                Assert.Contains("Canvas/SpidersCave [button]", guided);
                Assert.Contains("Canvas/GoblinsPlain [button, not interactable]", guided);
                Assert.Contains("Canvas/Travel [button, not interactable]", guided);

                string travel = game.Run("click Canvas/SpidersCave", "show");
                Assert.Contains("Canvas/Travel [button]", travel);

                // Travelling takes about eight seconds to reach room 1; by then the tutorial flag
                // and the first dungeon's paid flag are saved.
                string dungeon = game.Run("click Canvas/Travel", "wait 8", "show");
                Assert.Contains("Canvas/Room/currentRoom text=\"1\"", dungeon);
                Assert.Contains("\"dungeonChooseTutorialIsCompleted\":true", game.SaveFile("DungeonChooseData"));
                Assert.True(Statistic(game, "DungeonSettings", 0).GetProperty("paid").GetBoolean());
            }
        }

        [Theory]
        [InlineData("GoblinsPlain")]
        [InlineData("SecretDungeon")]
        public void LockedDungeonShowsTheLockedMessage(string _dungeon)
        {
            // With 500 gold and no dungeon unlocked beyond the first, both theory cases are locked
            // whatever the gold.
            using (GameSession game = LaterPlayer(500))
            {
                game.Run("click Canvas/ToDungeonChoose", "wait 3");
                string shown = game.Run("click Canvas/" + _dungeon, "click Canvas/Travel", "wait 1", "show");
                // The locked feedback fades within six seconds, leaving Travel enabled and the
                // gold at 500, so nothing was charged.
                Assert.Contains("Canvas/LockedDungeonFeedback/canvasGroup alpha=1", shown);
                string later = game.Run("wait 6", "show");
                Assert.Contains("Canvas/LockedDungeonFeedback/canvasGroup alpha=0", later);
                Assert.Contains("Canvas/Travel [button]", later);
                Assert.Contains("Canvas/PlayerGold/goldText text=\"500\"", later);
            }
        }

        [Fact]
        public void NotEnoughGoldKeepsThePlayerOnTheMap()
        {
            // 40 gold against GoblinsPlain's entry price of 50, which the map shows as
            // goldRequest.
            using (GameSession game = LaterPlayer(40, DungeonName.GoblinsPlain))
            {
                game.Run("click Canvas/ToDungeonChoose", "wait 3");
                string selected = game.Run("click Canvas/GoblinsPlain", "show");
                Assert.Contains("Canvas/SelectedDungeon/dungeonName text=\"Goblins Plain\"", selected);
                Assert.Contains("Canvas/SelectedDungeon/goldRequest text=\"50\"", selected);
                // Travel is refused: the player stays on the map, the gold stays at 40, and the
                // dungeon is not marked paid.
                string later = game.Run("click Canvas/Travel", "wait 6", "show");
                Assert.Contains("Canvas/Travel [button]", later);
                Assert.Contains("Canvas/PlayerGold/goldText text=\"40\"", later);
                Assert.False(Statistic(game, "DungeonSettings", 1).GetProperty("paid").GetBoolean());
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EveryEntryIsCharged(bool _paidBefore)
        {
            using (GameSession game = LaterPlayer(120, DungeonName.GoblinsPlain))
            {
                // Paid is set before the map is opened so that both a first entry and a repeat
                // entry are covered; either way, 120 minus 50 leaves 70 and paid ends true.
                EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, (int)DungeonName.GoblinsPlain).Paid = _paidBefore;
                game.Run("click Canvas/ToDungeonChoose", "wait 3", "click Canvas/GoblinsPlain", "click Canvas/Travel", "wait 1");
                string dungeon = game.Run("wait 8", "show");
                Assert.Contains("Canvas/Room/currentRoom text=\"1\"", dungeon);
                Assert.Contains("\"currentGold\":70,", game.SaveFile("PlayerEconomy"));
                Assert.True(Statistic(game, "DungeonSettings", 1).GetProperty("paid").GetBoolean());
            }
        }

        [Fact]
        public void SecretDungeonOpensOnceDruidsForestIsUnlocked()
        {
            // Both common dungeons are unlocked, DruidsForest among them; entering the map is
            // enough to save the secret dungeon as unlocked.
            using (GameSession game = LaterPlayer(300, DungeonName.GoblinsPlain, DungeonName.DruidsForest))
            {
                game.Run("click Canvas/ToDungeonChoose", "wait 3");
                Assert.True(Statistic(game, "SecretDungeonSettings", 0).GetProperty("unlocked").GetBoolean());
                string selected = game.Run("click Canvas/SecretDungeon", "show");
                Assert.Contains("Canvas/SelectedDungeon/dungeonName text=\"Secret Dungeon\"", selected);
                Assert.Contains("Canvas/SelectedDungeon/goldRequest text=\"200\"", selected);
                // The secret dungeon costs 200, so 300 minus 200 leaves the saved 100; its travel
                // is given nine seconds.
                string dungeon = game.Run("click Canvas/Travel", "wait 9", "show");
                Assert.Contains("Canvas/Room/currentRoom text=\"1\"", dungeon);
                Assert.True(Statistic(game, "SecretDungeonSettings", 0).GetProperty("paid").GetBoolean());
                Assert.Contains("\"currentGold\":100,", game.SaveFile("PlayerEconomy"));
            }
        }

        [Fact]
        public void NewlyUnlockedDungeonPlaysTheUnlockSequence()
        {
            using (GameSession game = LaterPlayer(100, DungeonName.GoblinsPlain))
            {
                // The count is dropped to 1 while GoblinsPlain is unlocked, so the map sees one
                // newly unlocked dungeon.
                EventManager.Invoke<DungeonChooseData>(Topic.DungeonChooseDataReferenceRequest).NumberOfUnlockedDungeons = 1;
                string start = game.Run("click Canvas/ToDungeonChoose", "wait 0.5", "show");
                // Half a second in, the sequence is running: SpidersCave's obstacle shows and
                // Travel is disabled.
                Assert.Contains("Canvas/ObstacleSpidersCave/canvasGroup alpha=1", start);
                Assert.Contains("Canvas/Travel [button, not interactable]", start);
                // By eight seconds, SpidersCave's obstacle is hidden, GoblinsPlain's shows, Travel
                // is enabled again, and the count 2 is saved.
                string end = game.Run("wait 8", "show");
                Assert.Contains("Canvas/ObstacleSpidersCave/canvasGroup alpha=0", end);
                Assert.Contains("Canvas/ObstacleGoblinsPlain/canvasGroup alpha=1", end);
                Assert.Contains("Canvas/Travel [button]", end);
                Assert.Contains("\"numberOfUnlockedDungeons\":2", game.SaveFile("DungeonChooseData"));
            }
        }

        [Fact]
        public void RefreshResetsTheCurrentDungeonsCompletion()
        {
            using (GameSession game = LaterPlayer(100))
            {
                // A completion of 60 on SpidersCave gives the reset something to undo.
                EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, (int)DungeonName.SpidersCave).CompletionPercent = 60;
                game.Run("click Canvas/ToDungeonChoose", "wait 3");
                Assert.Contains("Canvas/Refresh/canvasGroup alpha=1", game.Run("click Canvas/Refresh/refresh", "wait 1", "show"));
                // Answering no closes the panel and keeps the saved 60.
                Assert.Contains("Canvas/Refresh/canvasGroup alpha=0", game.Run("click Canvas/Refresh/no", "wait 1", "show"));
                Assert.Equal(60, Statistic(game, "DungeonSettings", 0).GetProperty("completionPercent").GetInt32());
                // Answering yes closes the panel, resets the completion to 0 and leaves Spiders
                // Cave selected.
                string reset = game.Run("click Canvas/Refresh/refresh", "wait 1", "click Canvas/Refresh/yes", "wait 1", "show");
                Assert.Contains("Canvas/Refresh/canvasGroup alpha=0", reset);
                Assert.Contains("Canvas/SelectedDungeon/dungeonName text=\"Spiders Cave\"", reset);
                Assert.Equal(0, Statistic(game, "DungeonSettings", 0).GetProperty("completionPercent").GetInt32());
            }
        }

        [Fact]
        public void RefreshResetsTheSecretDungeonsCompletionWhenItIsCurrent()
        {
            using (GameSession game = LaterPlayer(100, DungeonName.GoblinsPlain, DungeonName.DruidsForest))
            {
                // Marks the secret dungeon as current; the two completions differ, so the checks
                // can tell which file the reset wrote.
                EventManager.Invoke<DungeonInstanceData>(Topic.DungeonInstanceDataRequest).currentDungeon = DungeonName.SecretDungeon;
                EventManager.Invoke<SecretDungeonStatistic, int>(Topic.GetSecretDungeonStatisticRequest, 0).CompletionPercent = 60;
                EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, (int)DungeonName.SpidersCave).CompletionPercent = 40;
                game.Run("click Canvas/ToDungeonChoose", "wait 3");
                string reset = game.Run("click Canvas/Refresh/refresh", "wait 1", "click Canvas/Refresh/yes", "wait 1", "show");
                // The script output is checked for exceptions as well as for the result.
                Assert.DoesNotContain("Exception", reset);
                Assert.Contains("Canvas/Refresh/canvasGroup alpha=0", reset);
                Assert.Contains("Canvas/SelectedDungeon/dungeonName text=\"Secret Dungeon\"", reset);
                // Only the secret dungeon's 60 goes to 0, while SpidersCave's 40 in the common
                // file stays.
                Assert.Equal(0, Statistic(game, "SecretDungeonSettings", 0).GetProperty("completionPercent").GetInt32());
                Assert.Equal(40, Statistic(game, "DungeonSettings", 0).GetProperty("completionPercent").GetInt32());
            }
        }
    }
}
