/*
 * Tests the inventory and the shop with typed commands. The helpers chain together: ReachInn, then
 * OpenInventory, then the coin button into the shop. Because the shop deals its offer in random
 * order, ShopSlot finds a card's slot with a regex over the show output rather than using a fixed
 * slot. The gold figures follow from the first visit's 100 gold, a price of 10 for the rusty
 * sword, and a reroll cost of 50.
 */
using System.Text.RegularExpressions;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The InventoryShop: browsing the inventory by category and page, equipping and unequipping,
    /// selling, buying in the shop (and the not-enough-gold path) and rerolling the shop's offer.
    /// The first dungeon's shop offer is always its six non-legendary cards, in a random order.
    /// </summary>
    public class InventoryShopTests
    {
        /// <summary>
        /// From the Inn hub into the inventory, clicking through its first-visit slides.
        /// </summary>
        static string OpenInventory(GameSession _game)
        {
            // Three bare clicks pass the inventory's first-visit slides.
            return _game.Run("click Canvas/ToInventoryShop", "wait 5", "click", "click", "click", "wait 2");
        }

        /// <summary>
        /// The coin button: from the inventory to the shop or back.
        /// </summary>
        static string Coin(GameSession _game)
        {
            // The same button goes both ways, so successive calls move back and forth between the
            // two views.
            return _game.Run("click Canvas/Coin/CoinButton", "wait 2");
        }

        /// <summary>
        /// From a new game through the Inn and the inventory into the shop.
        /// </summary>
        static void ReachShop(GameSession _game)
        {
            _game.ReachInn();
            OpenInventory(_game);
            Coin(_game);
        }

        /// <summary>
        /// The shop slot (1 to 6) that shows that card.
        /// </summary>
        static string ShopSlot(GameSession _game, string _card)
        {
            // The trailing newline restricts the match to the card object's own line, not its
            // children such as its name text. For example, the line
            // "Canvas/Shop/ShopSlot4/RustySword(Clone)" gives "Canvas/Shop/ShopSlot4".
            Match match = Regex.Match(_game.Run("show"), "Canvas/Shop/(ShopSlot\\d)/" + _card + "\\(Clone\\)\n");
            // If the card is not on offer, the assertion fails with a message naming the card.
            Assert.True(match.Success, _card + " is not on offer");
            return "Canvas/Shop/" + match.Groups[1].Value;
        }

        /// <summary>
        /// Clicks the card in the shop and confirms the purchase.
        /// </summary>
        static string Buy(GameSession _game, string _card)
        {
            string slot = ShopSlot(_game, _card);
            // The confirm button is a sibling of the slot whose name is the slot path plus
            // "Confirm".
            return _game.Run("click " + slot, "wait 1", "click " + slot + "Confirm", "wait 2");
        }

        /// <summary>
        /// From a new game: buys a RustySword, goes back to the inventory, selects the sword and confirms that
        /// action on it (Equip or Sell); returns the screen.
        /// </summary>
        static string BuySwordAndConfirm(GameSession _game, string _action)
        {
            // After the purchase the coin goes back to the inventory, where the sword fills the
            // first slot. The confirming button is the action's name plus "Yes".
            ReachShop(_game);
            Buy(_game, "RustySword");
            Coin(_game);
            return _game.Run("click Canvas/SlotFirstSlot", "wait 1", "click Canvas/PanelSelectedCard/" + _action, "wait 1",
                "click Canvas/PanelSelectedCard/" + _action + "Yes", "wait 2", "show");
        }

        [Fact]
        public void BuyingACardTakesItsPriceAndAddsItToTheInventory()
        {
            using (GameSession game = new GameSession())
            {
                ReachShop(game);
                string slot = ShopSlot(game, "RustySword");
                string screen = game.Run("show");
                Assert.Contains(slot + "/RustySword(Clone)/name text=\"Rusty Sword\"", screen);
                Assert.Contains(slot + "/RustySword(Clone)/valueText text=\"1\"", screen);
                Assert.Contains(slot + "/RustySword(Clone)/priceText text=\"10\"", screen);
                Buy(game, "RustySword");
                screen = game.Run("show");
                // Gold goes from 100 to 90 after paying 10. The save lists the sword as type 1,
                // neither sold nor equipped.
                Assert.Contains("Canvas/Gold/goldText text=\"90\"", screen);
                Assert.Contains(slot + "Bought [button] alpha=1", screen);
                Assert.Contains("\"equipmentCardOwned\":[{\"name\":" + (int)EquipmentCardEnum.RustySword + ",\"type\":1,\"sold\":false,\"equipped\":false}]", game.SaveFile("PlayerEconomy"));
                screen = Coin(game) + game.Run("show");
                // Back in the inventory, the bought card takes the first slot.
                Assert.Contains("Canvas/SlotFirstSlot/RustySword(Clone)", screen);
            }
        }

        [Fact]
        public void TwoQuickPurchasesLeaveTheGoldTextInItsOwnColour()
        {
            using (GameSession game = new GameSession())
            {
                ReachShop(game);
                UnityEngine.UI.Text gold = Engine.Find("Canvas/Gold/goldText").GetComponent<UnityEngine.UI.Text>();
                UnityEngine.Color colour = gold.color;
                string sword = ShopSlot(game, "RustySword");
                string knife = ShopSlot(game, "BrokenKnife");
                // The second purchase comes while the first one's red count is still running.
                game.Run("click " + sword, "wait 1", "click " + sword + "Confirm", "wait 0.2", "click " + knife, "wait 0.3", "click " + knife + "Confirm", "wait 3");
                Assert.Contains("Canvas/Gold/goldText text=\"80\"", game.Run("show"));
                Assert.Equal(colour, gold.color);
            }
        }

        [Fact]
        public void AnUnaffordableCardOnlyClosesTheConfirm()
        {
            using (GameSession game = new GameSession())
            {
                ReachShop(game);
                // Rerolling first takes 50 of the 100 gold. The two purchases that follow leave
                // 10, which is too little for the EnergyRing.
                game.Run("click Canvas/Shop/ResetButton", "wait 1", "click Canvas/ConfirmReset/yesButton", "wait 3");
                Buy(game, "LifeAmulet");
                Buy(game, "LifeRing");
                string energyRing = ShopSlot(game, "EnergyRing");
                string screen = game.Run("click " + energyRing, "wait 1", "show");
                Assert.Contains("Canvas/Gold/goldText text=\"10\"", screen);
                // The unaffordable card's confirm stays hidden and not interactable; the click
                // changes nothing else.
                Assert.Contains(energyRing + "Confirm [button, not interactable] alpha=0", screen);
                // A price equal to the gold left is affordable.
                string rustySword = ShopSlot(game, "RustySword");
                screen = game.Run("click " + rustySword, "wait 1", "show");
                // The sword costs 10 with exactly 10 gold left, so its confirm opens.
                Assert.Contains(rustySword + "Confirm [button] alpha=1", screen);
            }
        }

        [Fact]
        public void RerollingCostsFiftyAndDealsAFreshOfferOnlyWithEnoughGold()
        {
            using (GameSession game = new GameSession())
            {
                ReachShop(game);
                string slot = ShopSlot(game, "RustySword");
                Buy(game, "RustySword");
                // After the purchase there are 90 gold. The reroll takes 50, leaving 40, hides the
                // old slot's Bought overlay and leaves no sold card in the shop's saved data.
                string screen = game.Run("click Canvas/Shop/ResetButton", "wait 1", "show");
                Assert.Contains("Canvas/ConfirmReset alpha=1", screen);
                screen = game.Run("click Canvas/ConfirmReset/yesButton", "wait 3", "show");
                Assert.Contains("Canvas/Gold/goldText text=\"40\"", screen);
                Assert.Contains(slot + "Bought [button, not interactable] alpha=0", screen);
                Assert.DoesNotContain("\"sold\":true", game.SaveFile("InventoryShopData"));
                // With 40 gold, less than the cost of 50, the reroll confirm does not open and the
                // gold stays the same.
                screen = game.Run("click Canvas/Shop/ResetButton", "wait 1", "show");
                Assert.Contains("Canvas/ConfirmReset alpha=0", screen);
                Assert.Contains("Canvas/Gold/goldText text=\"40\"", screen);
            }
        }

        [Fact]
        public void BrowsingTheInventoryByCategoryAndPage()
        {
            using (GameSession game = new GameSession())
            {
                // Seven weapons and an armor: more than the first visit's hundred gold can buy.
                string owned = "";
                // Seven type 1 cards fill the six slots of page 1 and one slot of page 2; the
                // single type 2 card is the only armor.
                foreach (EquipmentCardEnum card in new[] { EquipmentCardEnum.RustySword, EquipmentCardEnum.RustySword, EquipmentCardEnum.RustySword,
                    EquipmentCardEnum.RustySword, EquipmentCardEnum.RustySword, EquipmentCardEnum.RustySword, EquipmentCardEnum.BrokenKnife })
                {
                    owned += "{\"name\":" + (int)card + ",\"type\":1},";
                }
                owned += "{\"name\":" + (int)EquipmentCardEnum.LeatherArmor + ",\"type\":2}";
                string buffs = "";
                // Twelve buffs, with statName from 1 to 12, all at 0.
                for (int i = 1; i <= 12; i++)
                {
                    buffs += (i > 1 ? "," : "") + "{\"value\":0,\"statName\":" + i + "}";
                }
                // The file is written through the _beforeSlot step, between registration and the
                // slot's first loading, so the game reads it from the start.
                game.ReachInn("Warrior", () => game.WriteSaveFile("PlayerEconomy",
                    "{\"equipmentCardOwned\":[" + owned + "],\"equippedCards\":[],\"currentGold\":100,\"goldNeededToResetAbilities\":50,\"baseLife\":20,\"baseMana\":5,\"baseEnergy\":10,"
                    + "\"maxLife\":20,\"maxMana\":5,\"maxEnergy\":10,\"equipmentBuffs\":[" + buffs + "]}"));
                string screen = OpenInventory(game) + game.Run("show");
                Assert.Contains("Canvas/CategoryWeapon [toggle on]", screen);
                Assert.Contains("Canvas/CurrentPage/currentPage text=\"1\"", screen);
                Assert.Contains("Canvas/CurrentPage/lastPage text=\"2\"", screen);
                Assert.Contains("Canvas/SlotSixthSlot/RustySword(Clone)", screen);
                // The shown price is the sell price, a third of the card's price of 10.
                Assert.Contains("Canvas/SlotFirstSlot/RustySword(Clone)/priceText text=\"3\"", screen);
                // Page 2 holds the knife followed by empty slots.
                screen = game.Run("click Canvas/ArrowRight", "wait 2", "show");
                Assert.Contains("Canvas/CurrentPage/currentPage text=\"2\"", screen);
                Assert.Contains("Canvas/SlotFirstSlot/BrokenKnife(Clone)", screen);
                Assert.Contains("Canvas/SlotSecondSlot/EmptySlot(Clone)", screen);
                // Going right from the last page wraps back to page 1.
                screen = game.Run("click Canvas/ArrowRight", "wait 2", "show");
                Assert.Contains("Canvas/CurrentPage/currentPage text=\"1\"", screen);
                Assert.Contains("Canvas/SlotFirstSlot/RustySword(Clone)", screen);
                // One armor card makes a single page, and the chosen category is saved as 2.
                screen = game.Run("click Canvas/CategoryArmor", "wait 2", "show");
                Assert.Contains("Canvas/CategoryArmor [toggle on]", screen);
                Assert.Contains("Canvas/CurrentPage/lastPage text=\"1\"", screen);
                Assert.Contains("Canvas/SlotFirstSlot/LeatherArmor(Clone)", screen);
                Assert.Contains("\"selectedCategory\":2,", game.SaveFile("InventoryShopData"));
            }
        }

        [Fact]
        public void EquippingAndUnequippingChangesTheStats()
        {
            using (GameSession game = new GameSession())
            {
                string screen = BuySwordAndConfirm(game, "Equip");
                // Equipping the sword raises Physic by 1 on screen and as a saved buff, and the
                // weapon slot becomes visible.
                Assert.Contains("Canvas/StatPhysic/Value text=\"1\"", screen);
                Assert.Contains("Canvas/EquippedCards/Weapon [button] alpha=1", screen);
                string saved = game.SaveFile("PlayerEconomy");
                Assert.Contains("\"equippedCards\":[{\"name\":" + (int)EquipmentCardEnum.RustySword + ",\"type\":1,", saved);
                Assert.Contains("{\"value\":1,\"statName\":" + (int)BuffEquipmentCard.Physic + "}", saved);
                // Clicking the equipped weapon and then its Cross unequips it, and the buff goes
                // back to 0.
                screen = game.Run("click Canvas/EquippedCards/Weapon", "wait 1", "click Canvas/EquippedCards/Weapon/Cross", "wait 2", "show");
                Assert.Contains("Canvas/StatPhysic/Value text=\"0\"", screen);
                Assert.Contains("Canvas/EquippedCards/Weapon [button, not interactable] alpha=0", screen);
                saved = game.SaveFile("PlayerEconomy");
                Assert.Contains("\"equippedCards\":[],", saved);
                Assert.Contains("{\"value\":0,\"statName\":" + (int)BuffEquipmentCard.Physic + "}", saved);
            }
        }

        [Fact]
        public void SellingACardRefundsItsSellPriceAndDropsItAtTheNextVisit()
        {
            using (GameSession game = new GameSession())
            {
                string screen = BuySwordAndConfirm(game, "Sell");
                // 90 plus the sell price of 3 gives 93. The card stays in the owned list, marked
                // sold, until the next visit removes it.
                Assert.Contains("Canvas/Gold/goldText text=\"93\"", screen);
                Assert.Contains("\"equipmentCardOwned\":[{\"name\":" + (int)EquipmentCardEnum.RustySword + ",\"type\":1,\"sold\":true,", game.SaveFile("PlayerEconomy"));
                screen = game.Run("click Canvas/ToInn", "wait 5", "click Canvas/ToInventoryShop", "wait 5", "show");
                Assert.Contains("Canvas/SlotFirstSlot/EmptySlot(Clone)", screen);
                Assert.Contains("\"equipmentCardOwned\":[],", game.SaveFile("PlayerEconomy"));
            }
        }
    }
}
