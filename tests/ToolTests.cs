/*
 * Runs the host program in edit mode against a throwaway copy of the shipped assets and checks the
 * change and log lines it prints. Start makes a fresh temporary root, copies Assets into it and
 * applies text edits given as file, old text, new text triples. It then points the data, server
 * and assets environment variables at that root and feeds commands to Program.Main through a
 * redirected console, returning all it printed. Edit covers the usual case of "edit TOOL" followed
 * by one show. Each test then asserts on lines of the form "path: old -> new", or on added,
 * removed and logged lines.
 */
using System;
using System.IO;
using Host;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The edit-mode tools (J43 to J46), each started from the host as `edit TOOL` on a copy of the shipped assets:
    /// one editor frame outside play mode, then the logs and what the tool changed.
    /// </summary>
    public class ToolTests
    {
        /// <summary>
        /// Starts the host with these arguments on fresh folders and a copy of Assets/ (changed by the edits given as
        /// file, old text, new text), types the commands and returns everything printed.
        /// </summary>
        internal static string Start(string[] _args, string[] _commands, params string[] _edits)
        {
            // A new GUID per call keeps each run in its own folders.
            string root = Path.Combine(Path.GetTempPath(), "card-dungeon-tests", Guid.NewGuid().ToString("N"));
            string assets = Path.Combine(root, "Assets");
            GameSession.CopyFolder(GameSession.AssetsFolder(), assets);
            // The loop takes three strings at a time and stops when fewer than three remain; six
            // strings apply two edits, and a leftover one or two are ignored.
            for (int i = 0; i + 2 < _edits.Length; i += 3)
            {
                string file = Path.Combine(assets, _edits[i]);
                string text = File.ReadAllText(file);
                // Checking that the old text is present makes an out-of-date edit fail the test
                // instead of leaving the file unchanged.
                Assert.Contains(_edits[i + 1], text);
                // Replace changes every occurrence of the old text in the file, not just the
                // first.
                File.WriteAllText(file, text.Replace(_edits[i + 1], _edits[i + 2]));
            }
            // Only the assets variable is saved and restored afterwards; the data and server
            // variables keep pointing at this run's folders.
            string previousAssets = Environment.GetEnvironmentVariable("GAME_ASSETS_DIR");
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(root, "data"));
            Environment.SetEnvironmentVariable("GAMESPARKS_DIR", Path.Combine(root, "server"));
            Environment.SetEnvironmentVariable("GAME_ASSETS_DIR", assets);
            // Setting null removes the variable, so a platform set by an earlier test does not
            // carry into this run.
            Environment.SetEnvironmentVariable("GAME_PLATFORM", null);
            TextWriter previousOut = Console.Out;
            TextReader previousIn = Console.In;
            StringWriter output = new StringWriter();
            Engine.Reset();
            try
            {
                Console.SetOut(output);
                // The commands are joined by newlines with quit added at the end, so the session
                // ends after the given commands.
                Console.SetIn(new StringReader(string.Join("\n", _commands) + "\nquit\n"));
                Program.Main(_args);
            }
            finally
            {
                Console.SetOut(previousOut);
                Console.SetIn(previousIn);
                // The reset sits in finally so that a run that throws still leaves the engine and
                // the debug helpers empty for the next test.
                Engine.Reset();
                Scenes.debugHelpers = new string[0];
                Environment.SetEnvironmentVariable("GAME_ASSETS_DIR", previousAssets);
            }
            return output.ToString();
        }

        static string Edit(string _tool, params string[] _edits)
        {
            // One show after the editor frame prints the scene, so tests can check both the change
            // lines and the resulting layout.
            return Start(new[] { "edit", _tool }, new[] { "show" }, _edits);
        }

        [Fact]
        public void CardToolRelabelsTheDatabaseEntries()
        {
            string output = Edit("ManagerCardToolEdit");
            // Blank inspector names are expected to be filled from each entry's data.
            Assert.Contains("playerData.damageTypes[0].inspectorName: \"\" -> \"Fire Damage AllFoes\"", output);
            Assert.Contains("equipmentData.buffIcons[1].inspectorName: \"\" -> \"Defense From Fire\"", output);
            Assert.Contains("equipmentData.rarityIcons[3].inspectorName: \"\" -> \"Legendary\"", output);
        }

        [Fact]
        public void DungeonValidationNamesTheShippedGenerationData()
        {
            string output = Edit("ValidateDungeonToolEditMode");
            Assert.Contains("levelsGeneration[0].elementName: \"\" -> \"2 Levels will have 100% generation chance\"", output);
            Assert.Contains("monsterPools[0].monsterComboGenerations[0].elementName: \"\" -> \"Rat + WebTrap + Rat has a 100% spawning chance\"", output);
            // The shipped data raise no duplicate warnings and need no probability changes.
            Assert.DoesNotContain("Duplicated", output);
            Assert.DoesNotContain("probability:", output);
        }

        [Fact]
        public void DungeonValidationMendsCountsLinksAndChancesAndLogsDuplicates()
        {
            string output = Edit("ValidateDungeonToolEditMode",
                "DungeonGenerationData.json",
                "\"levelsGeneration\": [{\"chosenNumber\": 2, \"probability\": 100, \"levelPoolLink\": [{\"level\": 1, \"poolLevel\": 1}]}]",
                "\"levelsGeneration\": [{\"chosenNumber\": 0, \"probability\": 60}, {\"chosenNumber\": 2, \"probability\": 50, \"levelPoolLink\": [{\"level\": 5, \"poolLevel\": 9}, {\"level\": 6, \"poolLevel\": 1}]}]",
                "DungeonGenerationData.json",
                "\"monsterComboGenerations\": [{\"leftMonster\": \"Rat\", \"midMonster\": \"WebTrap\", \"rightMonster\": \"Rat\", \"probability\": 100}]",
                "\"monsterComboGenerations\": [{\"leftMonster\": \"Rat\", \"midMonster\": \"WebTrap\", \"rightMonster\": \"Rat\", \"probability\": 30}, {\"leftMonster\": \"Rat\", \"midMonster\": \"WebTrap\", \"rightMonster\": \"Rat\", \"probability\": 30}]");
            // The first entry goes from chosenNumber 0 to 2 and gains a link it lacked.
            Assert.Contains("levelsGeneration[0].chosenNumber: 0 -> 2", output);
            Assert.Contains("added ValidateDungeonToolEditMode ValidateDungeonToolEditMode.dungeonGenerationData[0].DungeonGenerationSettings.levelsGeneration[0].levelPoolLink[0].poolLevel = 1", output);
            // The second entry's two links are cut to one, reset to level 1 and pool 1.
            Assert.Contains("levelsGeneration[1].levelPoolLink.Count: 2 -> 1", output);
            Assert.Contains("levelsGeneration[1].levelPoolLink[0].level: 5 -> 1", output);
            Assert.Contains("levelsGeneration[1].levelPoolLink[0].poolLevel: 9 -> 1", output);
            // The edited chances 60 and 50 add up to 110; the expected results are 55 and 45,
            // which add up to 100.
            Assert.Contains("levelsGeneration[0].probability: 60 -> 55", output);
            Assert.Contains("levelsGeneration[1].elementName: \"\" -> \"2 Levels will have 45% generation chance\"", output);
            // Both entries now have chosenNumber 2, so the duplicate is logged.
            Assert.Contains("Levels Number Duplicated: 2", output);
            // Of the two identical combos at 30, the second is expected at 50, together with a
            // duplicate line.
            Assert.Contains("monsterComboGenerations[1].probability: 30 -> 50", output);
            Assert.Contains("Monster Combo Duplicated: Rat WebTrap Rat", output);
        }

        [Fact]
        public void DungeonValidationBalancesTheLootOfAPoolWithoutCombos()
        {
            // Emptying the combos and doubling the Common loot checks that loot is still balanced
            // and named in a pool without combos.
            string output = Edit("ValidateDungeonToolEditMode",
                "DungeonGenerationData.json",
                "\"monsterComboGenerations\": [{\"leftMonster\": \"Rat\", \"midMonster\": \"WebTrap\", \"rightMonster\": \"Rat\", \"probability\": 100}],\n          \"lootGenerations\": [{\"rarity\": \"Common\", \"probability\": 100}]",
                "\"monsterComboGenerations\": [],\n          \"lootGenerations\": [{\"rarity\": \"Common\", \"probability\": 30}, {\"rarity\": \"Common\", \"probability\": 30}]");
            Assert.Contains("monsterPools[0].lootGenerations[1].probability: 30 -> 50", output);
            Assert.Contains("Loot Change Duplicated: Common", output);
            // The expected name includes the space after Card.
            Assert.Contains("monsterPools[0].lootGenerations[1].elementName: \"\" -> \"50% to drop a Common Equipment Card \"", output);
        }

        [Fact]
        public void AssetsKeeperSyncsFontsSlotsAndLinks()
        {
            string output = Edit("HandlerAssetsKeeperEditMode");
            // Each text type gets its own font: the title, the long text and the title text.
            Assert.Contains("changed Title Text.font: null -> Font \"standardText\"", output);
            Assert.Contains("changed LongText Text.font: null -> Font \"longText\"", output);
            Assert.Contains("changed TitleText Text.font: null -> Font \"titleText\"", output);
            Assert.Contains("removed Panel/Links/Old link name", output);
            // The slot's off sprite is swapped from the card sprite to the icon sprite, and the
            // slot initializer is enabled.
            Assert.Contains("Panel/Slots/Kick SlotIdentifier.slotInstanceReferences.cardSpriteOff: Sprite \"cardSpriteOff\" -> Sprite \"iconSpriteOff\"", output);
            Assert.Contains("Panel/Slots/Kick SlotEditInitializer.enable: False -> True", output);
            // The newlines around the line make it match one whole line of the show output.
            Assert.Contains("\nPanel/Links/Kick depends by QuickAttack\n", output);
        }

        [Fact]
        public void AssetsKeeperRestoresDefaultDataAndCardLogicAndLogsUnknownMonsterAbilities()
        {
            // The three edits lower the default gold, change an ability's effect value and rename
            // a monster ability to one the ability list lacks.
            string output = Edit("HandlerAssetsKeeperEditMode",
                "Resources/Scene Data/PlayerDataInstance.json", "\"currentGold\": 100", "\"currentGold\": 5",
                "PrefabAssets.json", "\"logicEffectClass\": {\"topEffectsLogic\": [{\"effect\": \"Physic\", \"values\": [3]}]}", "\"logicEffectClass\": {\"topEffectsLogic\": [{\"effect\": \"Physic\", \"values\": [9]}]}",
                "PrefabAssets.json", "\n                    \"monsterAbilityCardEnum\": \"Bite\"", "\n                    \"monsterAbilityCardEnum\": \"Pierce\"");
            // Both edited values are restored, 5 back to 100 and 9 back to 3; the unknown ability
            // only produces a log line.
            Assert.Contains("changed DefaultData PlayerDataInstance.playerData.playerEconomy.currentGold: 5 -> 100", output);
            Assert.Contains("abilityCardPrefab[0].logicEffectClass.topEffectsLogic[0].values[0]: 9 -> 3", output);
            Assert.Contains("Ability found in monster scriptables with this name Pierce does not exit in monster ability scriptables", output);
        }

        [Fact]
        public void ScriptablesAreNamedFromTheirEnums()
        {
            string output = Edit("HandlerScriptablesElementNameEditMode");
            // Each name is the spaced-out form of the element's enum value, such as Quick Attack.
            Assert.Contains("dungeonScriptableElement[0].elementName: \"\" -> \"Spiders Cave\"", output);
            Assert.Contains("abilityCardPrefab[0].elementName: \"\" -> \"Quick Attack\"", output);
            Assert.Contains("trapCardPrefab[0].elementName: \"\" -> \"Web Trap\"", output);
        }

        [Fact]
        public void SlotInitializerLaysOutTheSlotsAndTheirLink()
        {
            // Later frames update the link that the first one made.
            string output = Start(new[] { "edit", "SlotEditInitializer" }, new[] { "wait 1", "show" });
            // The extra frame must not print any error line.
            Assert.DoesNotContain("error:", output);
            Assert.Contains("changed Panel/Slots/QuickAttack name: Slot -> QuickAttack", output);
            Assert.Contains("changed Panel/Slots/Kick/Text2_1 active: True -> False", output);
            // The first frame creates the Kick link and sets its linkCreated flag.
            Assert.Contains("Panel/Slots/Kick SlotIdentifier.slotInstanceDependency[0].linkCreated: False -> True", output);
            Assert.Contains("\nPanel/Links/Kick depends by QuickAttack\n", output);
            // The link that the cleared flag left behind is replaced, not kept beside the new one.
            Assert.Contains("removed Panel/Links/Old link name", output);
            // Kick's Text1 is expected with an empty text in the final show.
            Assert.Contains("\nPanel/Slots/Kick/Text1 text=\"\"\n", output);
        }

        [Fact]
        public void ClassPanelListsItsSlots()
        {
            string output = Edit("RepoDeckBuilderClassPanel");
            // The panel's slot list grows from 0 to 2, with Kick as the second entry.
            Assert.Contains("changed Panel RepoDeckBuilderClassPanel.slotReference.Count: 0 -> 2", output);
            Assert.Contains("added Panel RepoDeckBuilderClassPanel.slotReference[1].abilityCardEnum = Kick", output);
            // The tool also logs the sibling index of the slot it reads.
            Assert.Contains("Slot has this Sibling Index: 1", output);
        }

        [Fact]
        public void CardEffectMapTiesEachEntryToItsStat()
        {
            // Setting the first effect's stat to Gold checks that the tool puts Life back.
            string output = Edit("ManagerEditModeDungeonGameCardEffects",
                "Resources/Scene Data/ManagerDungeonGameCardEffects.json", "\"primaryStatInvolved\": \"Life\"", "\"primaryStatInvolved\": \"Gold\"");
            Assert.Contains("cardEffects[0].primaryStatInvolved: Gold -> Life", output);
            // Blank element names are filled too, as for the fifth entry, Fire Marker.
            Assert.Contains("cardEffects[4].elementName: \"\" -> \"Fire Marker\"", output);
        }
    }
}
