/*
 * Drives the Inn through GameSession's typed commands (click, wait, key, show) and checks both the
 * printed screen listing and the decrypted save files. Most tests first reach the Inn hub with
 * ReachInn, which passes the tutorials and one abandoned first run. The class-choice and tutorial
 * tests stop earlier, through ToClassChoice, so they can watch the intro step by step. Every test
 * opens its own session inside a using block, so each one runs on fresh folders and is reset at
 * its end.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Inn hub: the first-run intro and class choice, the Inn tutorial, the innkeeper, credits,
    /// the how-to-play panel, sound, and the moves to the other scenes and back.
    /// </summary>
    public class InnTests
    {
        /// <summary>
        /// A new player up to the class panel: the boss slide and the ferryman's line clicked through.
        /// </summary>
        static string ToClassChoice(GameSession _game)
        {
            // Repeats the opening of PassInnTutorial, with the same clicks and waits up to the
            // class panel, so a test can stop before any class is chosen.
            return _game.Register() + _game.EnterSlot() + _game.Run("click", "wait 6", "click", "click", "wait 2");
        }

        [Fact]
        public void FirstRunSavesTheChosenClassItsStarterCardsAndThePotionsOnce()
        {
            // The using block disposes the session even when an assertion fails, so the engine and
            // the platform variable are reset for the next test.
            using (GameSession game = new GameSession())
            {
                // The Inn is loaded again after the tutorials (the first dungeon, then back): no potion twice.
                game.ReachInn("Mage");
                // The choice of Mage is saved as 2; the next test shows Rogue saved as 1.
                Assert.Contains("\"classChoice\":2", game.SaveFile("PlayerStats"));
                Assert.Contains("\"tutorialFerrymanIsCompleted\":true", game.SaveFile("InnData"));
                string abilities = game.SaveFile("PlayerAbilities");
                // There are 15 entries: the 3 starter cards plus the 12 potions from 600 to 611
                // inclusive. An exact count of 15 shows that loading the Inn a second time added
                // no duplicate potions.
                Assert.Equal(15, Regex.Matches(abilities, "abilityCardEnum").Count);
                foreach (int card in new[] { 0, 5, 10 })
                {
                    // Starter cards are saved with 5 equipped at level 1.
                    Assert.Contains("{\"abilityCardEnum\":" + card + ",\"equippedQuantity\":5,\"cardLevel\":1}", abilities);
                }
                for (int potion = 600; potion <= 611; potion++)
                {
                    // Potions are listed with none equipped.
                    Assert.Contains("{\"abilityCardEnum\":" + potion + ",\"equippedQuantity\":0,\"cardLevel\":1}", abilities);
                }
            }
        }

        [Fact]
        public void PickingAnotherClassReplacesTheCardsShownAndTheSavedChoice()
        {
            using (GameSession game = new GameSession())
            {
                // show is appended to the intro output, so one string carries both the parchment
                // text and the state of the hidden hub buttons.
                string choice = ToClassChoice(game) + game.Run("show");
                Assert.Contains("Canvas/Parchment/parchmentText text=\"Benvenuto, giovane traghettatore.\"", choice);
                // The hub's buttons are on the inn view, which the intro keeps hidden.
                Assert.Contains("Canvas/ToDeckBuilder [button, not interactable]", choice);
                // Warrior is picked first and then Rogue; the later DoesNotContain checks confirm
                // that the second pick replaces the cards shown instead of adding to them.
                string screen = game.Run("click Canvas/ClassChoice/WarriorButton", "wait 1",
                    "click Canvas/ClassChoice/RogueButton", "wait 1", "show");
                Assert.Contains("Canvas/Parchment/parchmentText text=\"Il ladro.\"", screen);
                Assert.Contains("Canvas/ExtractedCards/Card1/BackStab(Clone)", screen);
                Assert.Contains("Canvas/ExtractedCards/Card3/SmokeBomb(Clone)", screen);
                Assert.DoesNotContain("QuickAttack(Clone)", screen);
                Assert.DoesNotContain("Kick(Clone)", screen);
                Assert.Contains("Canvas/ExtractedCards/Card3 alpha=1", screen);
                // Only Continue writes the choice: Rogue is saved as 1, with its card 400 at
                // quantity 5.
                game.Run("click Canvas/Continue/button", "wait 2");
                Assert.Contains("\"classChoice\":1", game.SaveFile("PlayerStats"));
                Assert.Contains("{\"abilityCardEnum\":400,\"equippedQuantity\":5", game.SaveFile("PlayerAbilities"));
            }
        }

        [Fact]
        public void InnTutorialLeadsFromTheInnkeeperToTheDungeonChooseButton()
        {
            using (GameSession game = new GameSession())
            {
                ToClassChoice(game);
                // The 25 s wait covers the loading from the class choice to the first line of the
                // Inn tutorial.
                string first = game.Run("click Canvas/ClassChoice/WarriorButton", "click Canvas/Continue/button", "wait 25", "show");
                Assert.Contains("Canvas/Tutorial/textComponent text=\"Questa è la locanda.\"", first);
                // The DeckBuilder click comes while the tutorial is running, so it is refused and
                // prints "not clickable".
                string innkeeper = game.Run("click", "wait 1", "click Canvas/ToDeckBuilder", "click Canvas/InnkeeperButton", "wait 3", "show");
                // StartsWith holds because the bare click and the wait before it print nothing
                // here.
                Assert.StartsWith("not clickable", innkeeper);
                Assert.Contains("Canvas/Innkeeper alpha=1", innkeeper);
                Assert.Contains("Canvas/Innkeeper/parchmentInnkeeperText text=\"Parla con il locandiere.\"", innkeeper);
                string third = game.Run("click", "wait 1", "click Canvas/Innkeeper/ArrowButton", "wait 3", "show");
                Assert.Contains("Canvas/Innkeeper alpha=0", third);
                Assert.Contains("Canvas/Innkeeper/ArrowButton [button, not interactable]", third);
                Assert.Contains("Canvas/Tutorial/textComponent text=\"Ora scegli la tua strada.\"", third);
                // The flag is not saved yet at the third part; it is written only after the final
                // click (checked below).
                Assert.DoesNotContain("\"firstTutorialIsCompleted\":true", game.SaveFile("InnData"));
                string end = game.Run("click", "wait 2", "show");
                // Once the tutorial is over, DungeonChoose is the only hub button still
                // interactable.
                Assert.Contains("Canvas/ToDungeonChoose [button]", end);
                Assert.Contains("Canvas/ToDeckBuilder [button, not interactable]", end);
                Assert.Contains("Canvas/InnkeeperButton [button, not interactable]", end);
                Assert.Contains("\"firstTutorialIsCompleted\":true", game.SaveFile("InnData"));
            }
        }

        [Fact]
        public void InnkeeperTalksAndTheArrowOrEscapeClosesThePanel()
        {
            using (GameSession game = new GameSession())
            {
                game.ReachInn();
                string talk = game.Run("click Canvas/InnkeeperButton", "wait 2", "show");
                Assert.Contains("Canvas/Innkeeper alpha=1", talk);
                Assert.Contains("Canvas/Innkeeper/parchmentInnkeeperText text=\"Bentornato, viandante.\"", talk);
                // Escape does nothing until every page has been clicked through.
                Assert.Contains("Canvas/Innkeeper alpha=1", game.Run("key Escape", "wait 1", "show"));
                // A bare click passes the last page, and then the arrow closes the panel. After
                // that the arrow is not interactable, so clicking it again prints "not clickable".
                string closed = game.Run("click", "wait 2", "click Canvas/Innkeeper/ArrowButton", "wait 1", "show");
                Assert.Contains("Canvas/Innkeeper alpha=0", closed);
                Assert.Contains("Canvas/Innkeeper/ArrowButton [button, not interactable]", closed);
                Assert.StartsWith("not clickable", game.Run("click Canvas/Innkeeper/ArrowButton"));
                // Once every page has been clicked through, Escape closes the panel as well.
                Assert.Contains("Canvas/Innkeeper alpha=0", game.Run("click Canvas/InnkeeperButton", "wait 2", "click", "wait 2", "key Escape", "wait 1", "show"));
            }
        }

        [Fact]
        public void InnkeeperTellsOfANewlyUnlockedDungeonOnce()
        {
            using (GameSession game = new GameSession())
            {
                // A save from before the first dungeon was counted: no unlocked dungeon talked of yet.
                game.ReachInn("Warrior", () => game.WriteSaveFile("InnData",
                    "{\"tutorialFerrymanIsCompleted\":false,\"firstTutorialIsCompleted\":false,\"numberOfUnlockedDungeons\":0}"));
                // The speech bubble on the innkeeper button marks news waiting to be told.
                Assert.Contains("Canvas/InnkeeperButton/speechBubble", game.Run("show"));
                string talk = game.Run("click Canvas/InnkeeperButton", "wait 2", "show");
                Assert.Contains("Canvas/Innkeeper/parchmentInnkeeperText text=\"Una nuova strada si apre.\"", talk);
                Assert.DoesNotContain("speechBubble", talk);
                // Telling the news saves the new count, so it is not told again.
                Assert.Contains("\"numberOfUnlockedDungeons\":1", game.SaveFile("InnData"));
                // A second talk, after the first is closed, gives the usual greeting instead of
                // the news.
                string again = game.Run("click", "wait 2", "click Canvas/Innkeeper/ArrowButton", "wait 1", "click Canvas/InnkeeperButton", "wait 2", "show");
                Assert.Contains("Canvas/Innkeeper/parchmentInnkeeperText text=\"Bentornato, viandante.\"", again);
            }
        }

        [Fact]
        public void CreditsPanelOpensAndClosesWithItsButtonOrEscape()
        {
            using (GameSession game = new GameSession())
            {
                game.ReachInn();
                // The panel is open when its alpha is 1 and closed when it is 0; closing is tried
                // once with Close and once with Escape.
                Assert.Contains("Canvas/CreditsPanel alpha=1", game.Run("click Canvas/CreditsPanelButton", "wait 1", "show"));
                Assert.Contains("Canvas/CreditsPanel alpha=0", game.Run("click Canvas/CreditsPanel/Close", "wait 1", "show"));
                game.Run("click Canvas/CreditsPanelButton", "wait 1");
                Assert.Contains("Canvas/CreditsPanel alpha=0", game.Run("key Escape", "wait 1", "show"));
            }
        }

        [Fact]
        public void HowToPlayPanelOpensSwitchesItsMapAndCloses()
        {
            using (GameSession game = new GameSession())
            {
                game.ReachInn();
                string open = game.Run("click Canvas/TutorialGameButton", "wait 1", "show");
                Assert.Contains("Canvas/TutorialGame alpha=1", open);
                Assert.Contains("Canvas/TutorialGame/MapButton2 [button]", open);
                // Switching the map prints nothing at all, which is why the output is compared to
                // an empty string.
                Assert.Equal(string.Empty, game.Run("click Canvas/TutorialGame/MapButton2", "wait 1"));
                Assert.Contains("Canvas/TutorialGame alpha=0", game.Run("click Canvas/TutorialGame/escapeButton", "wait 1", "show"));
                game.Run("click Canvas/TutorialGameButton", "wait 1");
                Assert.Contains("Canvas/TutorialGame alpha=0", game.Run("key Escape", "wait 1", "show"));
            }
        }

        [Fact]
        public void SoundButtonTurnsTheSoundOffAndOnAndSavesIt()
        {
            using (GameSession game = new GameSession())
            {
                game.ReachInn();
                // Each click toggles the sound and saves it right away, with no wait needed.
                game.Run("click Canvas/AudioButton");
                Assert.Contains("\"soundEnabled\":false", game.SaveFile("PlayerStats"));
                game.Run("click Canvas/AudioButton");
                Assert.Contains("\"soundEnabled\":true", game.SaveFile("PlayerStats"));
            }
        }

        /// <summary>
        /// Each case pairs a hub button with the steps that lead back. Steps are separated by '|'
        /// and run one at a time, each followed by a 1 s wait; the DeckBuilder cases also confirm a
        /// NotEnoughQuantity prompt.
        /// </summary>
        [Theory]
        [InlineData("ToDeckBuilder", "click Canvas/ToInn|click Canvas/NotEnoughQuantity/confirmHitbox")]
        [InlineData("ToDeckBuilder", "key Escape|click Canvas/NotEnoughQuantity/confirmHitbox")]
        [InlineData("ToInventoryShop", "click Canvas/ToInn")]
        [InlineData("ToInventoryShop", "key Escape")]
        [InlineData("ToDungeonChoose", "click Canvas/ToInn")]
        public void HubButtonLeadsToItsSceneAndBack(string _button, string _back)
        {
            using (GameSession game = new GameSession())
            {
                game.ReachInn();
                // Three bare clicks pass any first-visit slides. While away from the Inn, the
                // listing does not contain MainManagerInn.
                Assert.DoesNotContain("MainManagerInn", game.Run("click Canvas/" + _button, "wait 5", "click", "click", "click", "wait 2", "show"));
                foreach (string line in _back.Split('|'))
                {
                    game.Run(line, "wait 1");
                }
                // After 5 s more, the Inn is loaded again and the same button is listed as
                // interactable.
                string inn = game.Run("wait 5", "show");
                Assert.Contains("MainManagerInn", inn);
                Assert.Contains("Canvas/" + _button + " [button]", inn);
            }
        }

        [Fact]
        public void OnIPhoneEscapeFromTheShopGoesThroughTheToInnScene()
        {
            // The platform name is set through GAME_PLATFORM by the session constructor.
            using (GameSession game = new GameSession("IPhonePlayer"))
            {
                game.ReachInn();
                string between = game.Run("click Canvas/ToInventoryShop", "wait 5", "key Escape", "wait 1", "show");
                // The ToInn scene appears in the listing as a line of its own, without
                // EscapeLogic, and the Inn follows 5 s later.
                Assert.Contains("\nToInn\n", between);
                Assert.DoesNotContain("EscapeLogic", between);
                Assert.Contains("MainManagerInn", game.Run("wait 5", "show"));
            }
        }
    }
}
