using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Package.EventManager;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The dungeon map generated on entering a dungeon (J31) and the in-dungeon UI: the map, the
    /// parchments, skipping enemy abilities and the player panel (J39).
    /// </summary>
    public class DungeonMapTests
    {
        /// <summary>
        /// A new Warrior in the first room of SpidersCave, entered through DungeonChoose's tutorial.
        /// </summary>
        static GameSession FirstRoom()
        {
            GameSession game = new GameSession();
            game.PassInnTutorial();
            game.EnterFirstDungeon();
            return game;
        }

        [Fact]
        public void EnteringADungeonGeneratesAndDrawsItsMap()
        {
            using (GameSession game = FirstRoom())
            {
                string screen = game.Run("show");
                Assert.Contains("Canvas/Room/currentRoom text=\"1\"", screen);
                Assert.Contains("Canvas/Room/dungeonLength text=\"2\"", screen);
                JsonElement nodes = JsonDocument.Parse(game.SaveFile("DungeonGameData")).RootElement
                    .GetProperty("dungeonInstanceData").GetProperty("nodes");
                Assert.Equal(2, nodes.GetArrayLength());
                JsonElement entrance = nodes[0];
                Assert.Equal("0 0", Coordinates(entrance.GetProperty("nodeCoordinates")));
                Assert.True(entrance.GetProperty("discovered").GetBoolean());
                Assert.Equal((int)NodeType.Standard, entrance.GetProperty("nodeType").GetInt32());
                JsonElement boss = nodes[1];
                Assert.Equal((int)NodeType.BossRoom, boss.GetProperty("nodeType").GetInt32());
                Assert.False(boss.GetProperty("discovered").GetBoolean());
                // The boss room follows the entrance, shifted by one row at most.
                string bossAt = Coordinates(boss.GetProperty("nodeCoordinates"));
                Assert.Contains(bossAt, new[] { "-1 1", "0 1", "1 1" });
                Assert.Equal(bossAt, Coordinates(entrance.GetProperty("nextLevelNodeCoordinates")[0]));
                Assert.Contains("Link between Logic Node 0 0 and Logic Node " + bossAt + " alpha=1", screen);
                Assert.Contains("Canvas/Map/backImageGo/MapPoints/Map Row 0/0 1 alpha=1", screen);
            }
        }

        [Fact]
        public void MapOpensAndTheOverlayClosesIt()
        {
            using (GameSession game = FirstRoom())
            {
                Assert.Contains("Canvas/Map alpha=0", game.Run("show"));
                string shown = game.Run("click Canvas/ShowMap/showHitbox", "wait 2", "show");
                Assert.Contains("Canvas/Map alpha=1", shown);
                Assert.Contains("Canvas/Resume [button] alpha=1", shown);
                string hidden = game.Run("click Canvas/Resume", "wait 2", "show");
                Assert.Contains("Canvas/Map alpha=0", hidden);
                Assert.Contains("Canvas/Resume [button, not interactable] alpha=0", hidden);
            }
        }

        [Theory]
        [InlineData("Options")]
        [InlineData("Chests")]
        public void ParchmentOpensOnItsHitboxAndTheOverlayClosesIt(string _parchment)
        {
            using (GameSession game = FirstRoom())
            {
                Animator scroll = Engine.Find("Canvas/" + _parchment + "Parchment/animator").GetComponent<Animator>();
                string opened = game.Run("click Canvas/" + _parchment + "Parchment/hitbox", "wait 1", "show");
                Assert.Equal(1, scroll.GetInteger("ScrollState"));
                Assert.Contains("Canvas/Resume [button] alpha=1", opened);
                string closed = game.Run("click Canvas/Resume", "wait 1", "show");
                Assert.Equal(-1, scroll.GetInteger("ScrollState"));
                Assert.Contains("Canvas/Resume [button, not interactable] alpha=0", closed);
                game.Run("click Canvas/" + _parchment + "Parchment/hitbox", "click Canvas/" + _parchment + "Parchment/hitbox");
                Assert.Equal(-1, scroll.GetInteger("ScrollState"));
            }
        }

        [Fact]
        public void SkipAbilityPausesBeforeEachEnemyAbilityUntilAClick()
        {
            using (GameSession game = FirstRoom())
            {
                game.Run("click Canvas/SkipAbility/button");
                Assert.Contains("\"abilityStop\":true", game.SaveFile("PlayerStats"));
                // A discard gives 2 shield; the shield drifts back by 1 only once the enemies' turn ends.
                string paused = game.Run("drag Canvas/Hand/LeftPlayer Canvas/DropZonePlayerDeck", "wait 12", "show");
                Assert.Contains("Canvas/PlayerShield/text text=\"2\"", paused);
                Assert.Contains("Canvas/PlayerShield/text text=\"2\"", game.Run("click", "wait 3", "show"));
                Assert.Contains("Canvas/PlayerShield/text text=\"1\"", game.Run("click", "wait 3", "show"));
                game.Run("click Canvas/SkipAbility/button");
                Assert.Contains("\"abilityStop\":false", game.SaveFile("PlayerStats"));
            }
        }

        [Fact]
        public void ABranchGrowsFromTheMainPathAndEndsInALootRoom()
        {
            // SpidersCave's data made longer (four rooms and the boss) with one branch that ends one
            // column before the last, in a copy of the assets.
            EnterWithGeneration("\"levelsGeneration\": [{\"chosenNumber\": 5, \"probability\": 100, \"levelPoolLink\": [{\"level\": 1, \"poolLevel\": 1}, {\"level\": 2, \"poolLevel\": 1}, "
                + "{\"level\": 3, \"poolLevel\": 1}, {\"level\": 4, \"poolLevel\": 1}]}], \"crossesGeneration\": [{\"chosenNumber\": 1, \"probability\": 100, "
                + "\"endCrossPointGeneration\": [{\"byEndNodeLevel\": -1, \"probability\": 100}]}],", (game, entered) =>
            {
                string screen = game.Run("show");
                Assert.DoesNotContain("Exception", entered);
                Assert.DoesNotContain("Didn't find a Map Node", entered);
                JsonElement nodes = JsonDocument.Parse(game.SaveFile("DungeonGameData")).RootElement
                    .GetProperty("dungeonInstanceData").GetProperty("nodes");
                int loot = 0;
                foreach (JsonElement node in nodes.EnumerateArray())
                {
                    loot += node.GetProperty("nodeType").GetInt32() == (int)NodeType.LootRoom ? 1 : 0;
                    foreach (JsonElement next in node.GetProperty("nextLevelNodeCoordinates").EnumerateArray())
                    {
                        // Every link of the generated graph is drawn on the map.
                        Assert.Contains("Link between Logic Node " + Coordinates(node.GetProperty("nodeCoordinates")) + " and Logic Node " + Coordinates(next) + " alpha=1", screen);
                    }
                }
                Assert.Equal(1, loot);
                Assert.True(nodes.GetArrayLength() > 5);
                Assert.Contains("Canvas/Room/dungeonLength text=\"" + nodes.GetArrayLength() + "\"", screen);
            });
        }

        /// <summary>
        /// A new Warrior entered into SpidersCave whose generation data holds this main path layout
        /// and these branches in place of its plain two rooms (and, given, these chest rarity weights in
        /// place of its plain one), in a copy of the assets; the check runs in the first room, given what
        /// the entry printed.
        /// </summary>
        static void EnterWithGeneration(string _generation, Action<GameSession, string> _check, string _loot = null)
        {
            string assets = Path.Combine(Path.GetTempPath(), "card-dungeon-tests", Guid.NewGuid().ToString("N"), "Assets");
            GameSession.CopyFolder(GameSession.AssetsFolder(), assets);
            string generator = Path.Combine(assets, "Resources", "Scene Data", "DungeonGenerator.json");
            string data = File.ReadAllText(generator);
            const string plain = "\"levelsGeneration\": [{\"chosenNumber\": 2, \"probability\": 100, \"levelPoolLink\": [{\"level\": 1, \"poolLevel\": 1}]}],\n                \"crossesGeneration\": [],";
            Assert.Contains(plain, data);
            const string plainLoot = "\"lootGenerations\": [{\"rarity\": \"Common\", \"probability\": 100}]";
            Assert.StartsWith(plainLoot, data.Substring(data.IndexOf("\"lootGenerations\"")));
            data = _loot == null ? data : data.Substring(0, data.IndexOf(plainLoot)) + _loot + data.Substring(data.IndexOf(plainLoot) + plainLoot.Length);
            File.WriteAllText(generator, data.Replace(plain, _generation));
            string previous = Environment.GetEnvironmentVariable("GAME_ASSETS_DIR");
            Environment.SetEnvironmentVariable("GAME_ASSETS_DIR", assets);
            try
            {
                using (GameSession game = new GameSession())
                {
                    game.PassInnTutorial();
                    _check(game, game.EnterFirstDungeon());
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_ASSETS_DIR", previous);
            }
        }

        [Fact]
        public void RollsAboveWeightsBelowAHundredStillBuildTheMapAndGiveAChest()
        {
            // The only layout and the only chest rarity weigh 50, so about half the rolls (0 to 100)
            // land above the weights' sum.
            EnterWithGeneration("\"levelsGeneration\": [{\"chosenNumber\": 2, \"probability\": 50, \"levelPoolLink\": [{\"level\": 1, \"poolLevel\": 1}]}], \"crossesGeneration\": [],", (game, entered) =>
            {
                Assert.DoesNotContain("Exception", entered);
                Assert.Contains("Canvas/Room/dungeonLength text=\"2\"", game.Run("show"));
                // Each entry generates anew; more generations, as the game makes them, make a missed roll certain.
                for (int i = 0; i < 8; i++)
                {
                    EventManager.Invoke(DungeonGameTopics.DungeonGenerationRequest);
                    Assert.Equal(2, EventManager.Invoke<DungeonInstanceData>(Topic.DungeonInstanceDataRequest).nodes.Count);
                    // The chest rarity that a cleared room asks for.
                    Assert.Equal(RarityCard.Common, EventManager.Invoke<RarityCard, int>(DungeonToolTopics.CalculateReward, 1));
                }
            }, "\"lootGenerations\": [{\"rarity\": \"Common\", \"probability\": 50}]");
        }

        [Fact]
        public void ABranchPastTheBossNeverGrowsFromTheBossAndAReloadKeepsTheBoss()
        {
            // One branch whose loot room lies one column past the boss; pool links cover its columns.
            EnterWithGeneration("\"levelsGeneration\": [{\"chosenNumber\": 2, \"probability\": 100, \"levelPoolLink\": [{\"level\": 1, \"poolLevel\": 1}, {\"level\": 2, \"poolLevel\": 1}, "
                + "{\"level\": 3, \"poolLevel\": 1}]}], \"crossesGeneration\": [{\"chosenNumber\": 1, \"probability\": 100, \"endCrossPointGeneration\": [{\"byEndNodeLevel\": 1, \"probability\": 100}]}],", (game, entered) =>
            {
                Assert.DoesNotContain("Exception", entered);
                DungeonInstanceData dungeon = EventManager.Invoke<DungeonInstanceData>(Topic.DungeonInstanceDataRequest);
                // The entrance and the boss are each an even choice as the branch's source; generated
                // anew several times, the boss comes up unless it is never a source.
                for (int i = 0; i < 8; i++)
                {
                    EventManager.Invoke(DungeonGameTopics.DungeonGenerationRequest);
                    Assert.Equal(4, dungeon.nodes.Count);
                    Assert.Equal(2, dungeon.nodes.Find(x => x.nodeType == NodeType.LootRoom).nodeCoordinates.nodeColumnPosition);
                    Assert.Empty(dungeon.nodes.Find(x => x.nodeType == NodeType.BossRoom).nextLevelNodeCoordinates ?? new List<NodeCoordinates>());
                }
                // Reloaded with new monsters: the rooms are rolled again (Rat, WebTrap, Rat) and the
                // boss room keeps its fixed Rat boss.
                dungeon.nodes[0].midEnemy = null;
                EventManager.Invoke(DungeonGameTopics.LoadOldDungeonNewMonsters, dungeon);
                Assert.Equal(PossibleEnemies.WebTrap, dungeon.nodes[0].midEnemy.enemyName);
                Assert.Equal(PossibleEnemies.Rat, dungeon.nodes.Find(x => x.nodeType == NodeType.BossRoom).midEnemy.enemyName);
            });
        }

        /// <summary>
        /// A node's logic coordinates as the map's link names give them: "row column".
        /// </summary>
        static string Coordinates(JsonElement _coordinates)
        {
            return _coordinates.GetProperty("nodeRowPosition").GetInt32() + " " + _coordinates.GetProperty("nodeColumnPosition").GetInt32();
        }
    }
}
