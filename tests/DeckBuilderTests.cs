/*
 * Drives the game through GameSession scripts of clicks, waits and show commands, then checks the
 * shown widget text and the saved JSON files. Most tests reach the Inn hub, sometimes rewriting a
 * save file in the callback passed to ReachInn. They open the DeckBuilder through OpenDeckBuilder
 * and read its state from the show output. The starter deck starts at 15 of 20 cards, so each plus
 * or minus click moves the x/20 counter by one, and the PlayerAbilities asserts check that these
 * changes reach the save.
 */
using Xunit;

namespace Tests
{
    /// <summary>
    /// The DeckBuilder: class tabs, slots, plus and minus up to twenty cards, leaving only with a
    /// complete deck, FixDeck's repair of a deck over twenty, unlocking abilities with skill points
    /// and resetting the points for gold.
    /// </summary>
    public class DeckBuilderTests
    {
        /// <summary>
        /// From the Inn hub into the DeckBuilder, clicking through its first-visit slides.
        /// </summary>
        static string OpenDeckBuilder(GameSession _game)
        {
            // The three bare clicks advance the first-visit slides, and the waits let the scene
            // load and the slides finish. The script's output is returned so a caller can append a
            // later show to it, as the FixDeck test does.
            return _game.Run("click Canvas/ToDeckBuilder", "wait 5", "click", "click", "click", "wait 2");
        }

        /// <summary>
        /// A PlayerAbilities save with no owned cards and two points in total, both free. Written
        /// through ReachInn's callback, it gives a player who can unlock two abilities.
        /// </summary>
        const string TwoSkillPoints = "{\"abilityCardOwned\":[],\"totalAbilityPoints\":2,\"spentAbilityPoints\":0,\"freeAbilityPoints\":2,\"totalEquippedCards\":0}";

        [Fact]
        public void BuildingTheDeckToTwentyCardsLeavesForTheInnAndSavesIt()
        {
            using (GameSession game = new GameSession())
            {
                game.ReachInn();
                OpenDeckBuilder(game);
                // Selecting a slot shows its card and quantity: the starter deck totals 15 of 20,
                // with 5 copies in this slot.
                string screen = game.Run("click Canvas/WarriorTab", "click Canvas/WarriorPanel/QuickAttack", "show");
                Assert.Contains("Canvas/TotalCardQuantity/text text=\"15/20\"", screen);
                Assert.Contains("Canvas/CardVisibility/cardContainer/QuickAttack(Clone)", screen);
                Assert.Contains("Canvas/CardQuantity/quantityText text=\"5\"", screen);
                // Five plus clicks take the slot from 5 to 10 and the total from 15 to 20; at 20
                // the plus button stops being interactable.
                screen = game.Run("click Canvas/CardQuantity/plusButton", "click Canvas/CardQuantity/plusButton", "click Canvas/CardQuantity/plusButton",
                    "click Canvas/CardQuantity/plusButton", "click Canvas/CardQuantity/plusButton", "show");
                Assert.Contains("Canvas/TotalCardQuantity/text text=\"20/20\"", screen);
                Assert.Contains("Canvas/WarriorPanel/QuickAttack/Text Value Type 1 text=\"10\"", screen);
                Assert.Contains("Canvas/CardQuantity/plusButton [button, not interactable]", screen);
                // Leaving works here because the deck is full, so the Inn hub appears and the
                // saved quantity already reads 10.
                screen = game.Run("click Canvas/ToInn", "wait 5", "show");
                Assert.Contains("Canvas/ToDeckBuilder [button]", screen);
                Assert.Contains("{\"abilityCardEnum\":208,\"equippedQuantity\":10,", game.SaveFile("PlayerAbilities"));
                // The next visit reopens the last panel and slot.
                screen = game.Run("click Canvas/ToDeckBuilder", "wait 5", "show");
                // The remembered panel's tab comes back disabled, the same state a clicked tab
                // has, and the slot shows the 10 copies saved.
                Assert.Contains("Canvas/WarriorTab [button, not interactable]", screen);
                Assert.Contains("Canvas/CardQuantity/quantityText text=\"10\"", screen);
            }
        }

        [Fact]
        public void ClassTabsOpenOnePanelAtATime()
        {
            using (GameSession game = new GameSession())
            {
                game.ReachInn();
                OpenDeckBuilder(game);
                // Before any tab is clicked, no panel is at full alpha.
                Assert.DoesNotContain("Panel alpha=1", game.Run("show"));
                // Warrior, then Mage: the one-second wait lets the fade finish. The Mage panel
                // ends at alpha 1 and the Warrior panel at 0, and only the open panel's tab is
                // disabled.
                string screen = game.Run("click Canvas/WarriorTab", "click Canvas/MageTab", "wait 1", "show");
                Assert.Contains("Canvas/WarriorPanel alpha=0", screen);
                Assert.Contains("Canvas/MagePanel alpha=1", screen);
                Assert.Contains("Canvas/WarriorTab [button]", screen);
                Assert.Contains("Canvas/MageTab [button, not interactable]", screen);
            }
        }

        [Fact]
        public void QuantityButtonsStopAtZeroAndOnSlotsWithoutACard()
        {
            using (GameSession game = new GameSession())
            {
                game.ReachInn();
                OpenDeckBuilder(game);
                // Five minus clicks on a slot of 5 copies take it to 0 and the total from 15 to
                // 10; at 0, minus is disabled while plus stays enabled.
                string screen = game.Run("click Canvas/WarriorTab", "click Canvas/WarriorPanel/Kick", "click Canvas/CardQuantity/minusButton",
                    "click Canvas/CardQuantity/minusButton", "click Canvas/CardQuantity/minusButton", "click Canvas/CardQuantity/minusButton",
                    "click Canvas/CardQuantity/minusButton", "show");
                Assert.Contains("Canvas/CardQuantity/minusButton [button, not interactable]", screen);
                Assert.Contains("Canvas/CardQuantity/plusButton [button]", screen);
                Assert.Contains("Canvas/TotalCardQuantity/text text=\"10/20\"", screen);
                // A slot whose card is not owned shows both buttons disabled.
                screen = game.Run("click Canvas/WarriorPanel/BladeTwister", "show");
                Assert.Contains("Canvas/CardQuantity/minusButton [button, not interactable]", screen);
                Assert.Contains("Canvas/CardQuantity/plusButton [button, not interactable]", screen);
            }
        }

        [Fact]
        public void EliteCardsAllowOneCopyOnceTheirDungeonIsComplete()
        {
            using (GameSession game = new GameSession())
            {
                // The first dungeon at 100%: finishing a dungeon's waves is a dungeon run away.
                game.ReachInn("Warrior", () => game.WriteSaveFile("DungeonSettings",
                    "{\"Items\":[{\"paid\":true,\"unlocked\":true,\"completionPercent\":100},{\"paid\":false,\"unlocked\":false,\"completionPercent\":0},"
                    + "{\"paid\":false,\"unlocked\":false,\"completionPercent\":0},{\"paid\":false,\"unlocked\":false,\"completionPercent\":0}]}"));
                OpenDeckBuilder(game);
                // With the first dungeon at 100%, its elite card starts at 0 copies, with only
                // plus enabled.
                string screen = game.Run("click Canvas/EpicTab", "click Canvas/EpicPanel/SpiderInfection", "show");
                Assert.Contains("Canvas/EpicPanel/SpiderInfection/Text Value Type 1 text=\"0\"", screen);
                Assert.Contains("Canvas/CardQuantity/minusButton [button, not interactable]", screen);
                Assert.Contains("Canvas/CardQuantity/plusButton [button]", screen);
                // One copy is the cap: the total goes from 15 to 16, plus turns off and minus
                // turns on, and the save shows equippedQuantity 1.
                screen = game.Run("click Canvas/CardQuantity/plusButton", "show");
                Assert.Contains("Canvas/TotalCardQuantity/text text=\"16/20\"", screen);
                Assert.Contains("Canvas/CardQuantity/plusButton [button, not interactable]", screen);
                Assert.Contains("Canvas/CardQuantity/minusButton [button]", screen);
                Assert.Contains("{\"abilityCardEnum\":800,\"equippedQuantity\":1,", game.SaveFile("PlayerAbilities"));
                // The second dungeon's elite card stays locked.
                screen = game.Run("click Canvas/EpicPanel/SoulDrain", "show");
                // Both buttons disabled is the same state an unowned slot shows.
                Assert.Contains("Canvas/CardQuantity/plusButton [button, not interactable]", screen);
                Assert.Contains("Canvas/CardQuantity/minusButton [button, not interactable]", screen);
            }
        }

        [Fact]
        public void LeavingWithAnIncompleteDeckAsksFirstAndConfirmRestoresTheDeck()
        {
            using (GameSession game = new GameSession())
            {
                game.ReachInn();
                OpenDeckBuilder(game);
                // One minus click leaves 14 of 20, so pressing ToInn raises the NotEnoughQuantity
                // panel instead of leaving.
                string screen = game.Run("click Canvas/WarriorTab", "click Canvas/WarriorPanel/QuickAttack", "click Canvas/CardQuantity/minusButton",
                    "click Canvas/ToInn", "wait 1", "show");
                Assert.Contains("Canvas/TotalCardQuantity/text text=\"14/20\"", screen);
                Assert.Contains("Canvas/NotEnoughQuantity alpha=1", screen);
                // The lowered quantity, 4, is already saved while the prompt is open.
                Assert.Contains("{\"abilityCardEnum\":208,\"equippedQuantity\":4,", game.SaveFile("PlayerAbilities"));
                // Confirming leaves for the Inn and writes the quantity back to 5, the value it
                // had before the minus click.
                screen = game.Run("click Canvas/NotEnoughQuantity/confirmHitbox", "wait 5", "show");
                Assert.Contains("Canvas/ToDeckBuilder [button]", screen);
                Assert.Contains("{\"abilityCardEnum\":208,\"equippedQuantity\":5,", game.SaveFile("PlayerAbilities"));
            }
        }

        [Fact]
        public void FixDeckUnequipsEveryCardOfADeckOverTwenty()
        {
            using (GameSession game = new GameSession())
            {
                // Twenty QuickAttacks before the class choice adds its fifteen starter cards.
                game.ReachInn("Warrior", () => game.WriteSaveFile("PlayerAbilities", "{\"abilityCardOwned\":[{\"abilityCardEnum\":208,\"equippedQuantity\":20,\"cardLevel\":1}],\"totalAbilityPoints\":0,\"spentAbilityPoints\":0,\"freeAbilityPoints\":0,\"totalEquippedCards\":20}"));
                // Twenty copies plus the fifteen starter cards make 35, over the limit. Opening
                // the DeckBuilder leaves every slot at 0, so the counter reads 0/20 and no saved
                // entry keeps 20.
                string screen = OpenDeckBuilder(game) + game.Run("show");
                Assert.Contains("Canvas/TotalCardQuantity/text text=\"0/20\"", screen);
                Assert.Contains("Canvas/WarriorPanel/QuickAttack/Text Value Type 1 text=\"0\"", screen);
                Assert.Contains("Canvas/WarriorPanel/Kick/Text Value Type 1 text=\"0\"", screen);
                Assert.DoesNotContain("\"equippedQuantity\":20", game.SaveFile("PlayerAbilities"));
            }
        }

        [Fact]
        public void AnUpgradedCardKeepsItsLevelInTheDeckBuilderAndAfterLeavingIt()
        {
            using (GameSession game = new GameSession())
            {
                // An owned, unequipped card at level 3 that the test never touches; its level must
                // survive both opening the DeckBuilder and the save made on leaving.
                const string bladeTwister = "{\"abilityCardEnum\":200,\"equippedQuantity\":0,\"cardLevel\":3}";
                game.ReachInn("Warrior", () => game.WriteSaveFile("PlayerAbilities",
                    "{\"abilityCardOwned\":[" + bladeTwister + "],\"totalAbilityPoints\":0,\"spentAbilityPoints\":0,\"freeAbilityPoints\":0,\"totalEquippedCards\":0}"));
                OpenDeckBuilder(game);
                Assert.Contains(bladeTwister, game.SaveFile("PlayerAbilities"));
                // Five plus clicks bring the deck from 15 to 20, so ToInn leaves without the
                // incomplete-deck prompt and the deck is saved.
                string screen = game.Run("click Canvas/WarriorTab", "click Canvas/WarriorPanel/QuickAttack", "click Canvas/CardQuantity/plusButton",
                    "click Canvas/CardQuantity/plusButton", "click Canvas/CardQuantity/plusButton", "click Canvas/CardQuantity/plusButton",
                    "click Canvas/CardQuantity/plusButton", "click Canvas/ToInn", "wait 5", "show");
                Assert.Contains("Canvas/ToDeckBuilder [button]", screen);
                Assert.Contains(bladeTwister, game.SaveFile("PlayerAbilities"));
            }
        }

        [Fact]
        public void UnlockingAnAbilitySpendsASkillPoint()
        {
            using (GameSession game = new GameSession())
            {
                game.ReachInn("Warrior", () => game.WriteSaveFile("PlayerAbilities", TwoSkillPoints));
                OpenDeckBuilder(game);
                // The skill-point button is disabled on a card already owned, such as QuickAttack,
                // and the counter shows the two free points.
                string screen = game.Run("click Canvas/WarriorTab", "click Canvas/WarriorPanel/QuickAttack", "show");
                Assert.Contains("Canvas/SkillPoints/text text=\"2\"", screen);
                Assert.Contains("Canvas/SkillPoints/button [button, not interactable]", screen);
                // On an unowned card the button unlocks it: points go from 2 to 1, the card is
                // saved at level 1 with 0 copies, and the button turns off again now that the card
                // is owned.
                screen = game.Run("click Canvas/WarriorPanel/BladeTwister", "click Canvas/SkillPoints/button", "wait 2", "show");
                Assert.Contains("Canvas/SkillPoints/text text=\"1\"", screen);
                Assert.Contains("Canvas/SkillPoints/button [button, not interactable]", screen);
                Assert.Contains("Canvas/WarriorPanel/BladeTwister/Text Value Type 1 text=\"0\"", screen);
                string saved = game.SaveFile("PlayerAbilities");
                Assert.Contains("{\"abilityCardEnum\":200,\"equippedQuantity\":0,\"cardLevel\":1}", saved);
                // Spent and free points are saved side by side: 1 and 1 out of 2.
                Assert.Contains("\"spentAbilityPoints\":1,\"freeAbilityPoints\":1,", saved);
            }
        }

        [Fact]
        public void ResettingTheSkillPointsCostsGoldAndEmptiesTheDeck()
        {
            using (GameSession game = new GameSession())
            {
                game.ReachInn("Warrior", () => game.WriteSaveFile("PlayerAbilities", TwoSkillPoints));
                OpenDeckBuilder(game);
                // After one point is spent on BladeTwister, the reset is confirmed: the deck
                // empties to 0 of 20 and both points come back.
                string screen = game.Run("click Canvas/WarriorTab", "click Canvas/WarriorPanel/BladeTwister", "click Canvas/SkillPoints/button", "wait 2",
                    "click Canvas/ResetSkillPointsButton", "click Canvas/ResetSkillPointsConfirm", "wait 1", "show");
                Assert.Contains("Canvas/TotalCardQuantity/text text=\"0/20\"", screen);
                Assert.Contains("Canvas/SkillPoints/text text=\"2\"", screen);
                // After the reset, QuickAttack's count text is empty, unlike the 0 that an owned,
                // unequipped card shows.
                Assert.Contains("Canvas/WarriorPanel/QuickAttack/Text Value Type 1 text=\"\"", screen);
                // The reset is paid from the saved gold, which is left at 50.
                Assert.Contains("\"currentGold\":50,", game.SaveFile("PlayerEconomy"));
                // The card bought before the reset can be bought again.
                Assert.Contains("Canvas/SkillPoints/button [button]", game.Run("click Canvas/WarriorPanel/BladeTwister", "show"));
                // The refunded points buy a new deck: the emptied list is saved with the next unlock.
                game.Run("click Canvas/WarriorPanel/CounterMove", "click Canvas/SkillPoints/button", "wait 2");
                // Only CounterMove is in the saved list, so the reset removed the starter cards
                // and BladeTwister from the owned cards; the totals read 2 points, 1 spent and 1
                // free.
                Assert.Contains("\"abilityCardOwned\":[{\"abilityCardEnum\":202,\"equippedQuantity\":0,\"cardLevel\":1}],\"totalAbilityPoints\":2,\"spentAbilityPoints\":1,\"freeAbilityPoints\":1,", game.SaveFile("PlayerAbilities"));
            }
        }
    }
}
