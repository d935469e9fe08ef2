using System;
using System.IO;
using System.Text.RegularExpressions;
using Package.EventManager;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One run in the first dungeon (SpidersCave, a room of Rat, WebTrap, Rat, then the boss room
    /// of three Rats): fighting with ability cards (J32), clearing a room and going deeper (J33),
    /// leaving early (J34), the boss (J35), the loot sequence and the beta panel (J36),
    /// experience (J37), game over and giving up (J38), achievements (J40).
    /// </summary>
    public class DungeonFightTests
    {
        static readonly string[] Sides = { "Left", "Mid", "Right" };

        /// <summary>
        /// A new Warrior (starter deck QuickAttack, DefensivePosition, Kick), or a player of the class given, in
        /// the first room's fight; prepare runs at the Inn first, on the loaded save, as a later save would hold it.
        /// </summary>
        static GameSession Fight(Action _prepare = null, string _class = "Warrior")
        {
            GameSession game = new GameSession();
            game.ReachInn(_class);
            _prepare?.Invoke();
            game.EnterFirstDungeon();
            return game;
        }

        /// <summary>
        /// Whether the saved Achievements file of slot 1 holds the achievement.
        /// </summary>
        static bool Reached(GameSession _game, AchievementName _achievement)
        {
            string saved = _game.SaveFile("Achievements");
            return saved != null && Regex.IsMatch(saved, "[\\[,]" + (int)_achievement + "[\\],]");
        }

        /// <summary>
        /// The number shown by a stat's text, e.g. "PlayerLife" or "LeftEnemyLife".
        /// </summary>
        static int Stat(string _screen, string _stat)
        {
            Match match = Regex.Match(_screen, "^Canvas/" + _stat + "/text text=\"(-?\\d+)\"", RegexOptions.Multiline);
            Assert.True(match.Success, _stat + " not shown");
            return int.Parse(match.Groups[1].Value);
        }

        /// <summary>
        /// The name of the card in a player slot (Left, Mid, Right), or null.
        /// </summary>
        static string Card(string _screen, string _side)
        {
            Match match = Regex.Match(_screen, "^Canvas/" + _side + "Player/(\\w+)\\(Clone\\)", RegexOptions.Multiline);
            return match.Success ? match.Groups[1].Value : null;
        }

        /// <summary>
        /// The first player slot holding one of the cards, or null.
        /// </summary>
        static string SlotOf(string _screen, params string[] _cards)
        {
            foreach (string side in Sides)
            {
                if (Array.IndexOf(_cards, Card(_screen, side)) >= 0)
                {
                    return side;
                }
            }
            return null;
        }

        /// <summary>
        /// The first enemy side whose life is above 0, or null.
        /// </summary>
        static string LivingEnemy(string _screen)
        {
            foreach (string side in Sides)
            {
                if (Stat(_screen, side + "EnemyLife") > 0)
                {
                    return side;
                }
            }
            return null;
        }

        /// <summary>
        /// One turn: an attack card onto the first living enemy, or, with none in hand, the left
        /// card discarded; then the enemies' turn. Returns the screen after it.
        /// </summary>
        static string PlayTurn(GameSession _game, string _screen)
        {
            string attack = SlotOf(_screen, "QuickAttack", "Kick");
            string drop = attack == null ? "Canvas/DropZonePlayerDeck" : "Canvas/DropZone" + LivingEnemy(_screen) + "Enemy";
            return _game.Run("drag Canvas/Hand/" + (attack ?? "Left") + "Player " + drop, "wait 12", "show");
        }

        /// <summary>
        /// Plays turns until no enemy of the room is alive.
        /// </summary>
        static string ClearRoom(GameSession _game)
        {
            string screen = _game.Run("show");
            for (int turn = 0; turn < 20 && LivingEnemy(screen) != null; turn++)
            {
                screen = PlayTurn(_game, screen);
            }
            Assert.Null(LivingEnemy(screen));
            return screen;
        }

        /// <summary>
        /// A player strong enough to clear both rooms.
        /// </summary>
        static void Tough()
        {
            PlayerEconomy economy = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest);
            economy.BaseLife = 200;
            economy.MaxLife = 200;
        }

        [Fact]
        public void TheFightDealsThreeCardsAndTheRoomsEnemies()
        {
            using (GameSession game = Fight())
            {
                string screen = game.Run("show");
                foreach (string side in Sides)
                {
                    string card = Card(screen, side);
                    Assert.Contains(card, new[] { "QuickAttack", "DefensivePosition", "Kick" });
                    // Each hand card shows its name and its first effect's value.
                    string labels = "Canvas/" + side + "Player/" + card + "(Clone)/";
                    Assert.Contains(labels + "name text=\"" + Regex.Replace(card, "\\B[A-Z]", " $0") + "\"", screen);
                    Assert.Contains(labels + "text text=\"" + (card == "QuickAttack" ? 3 : 2) + "\"", screen);
                }
                Assert.Matches("Canvas/LeftEnemy/Slot/Rat\\(Clone\\)", screen);
                Assert.Matches("Canvas/MidEnemy/Slot/WebTrap\\(Clone\\)", screen);
                Assert.Equal(5, Stat(screen, "LeftEnemyLife"));
                Assert.Equal(3, Stat(screen, "MidEnemyLife"));
                Assert.Equal(20, Stat(screen, "PlayerLife"));
                Assert.Equal(0, Stat(screen, "PlayerShield"));
                Assert.DoesNotContain("Error", game.Run("wait 1"));
            }
        }

        /// <summary>
        /// A discard on the deck and DefensivePosition on the stats panel both give +2 shield; the
        /// two Rats' Bites (Physic 2) are then parried, and at the turn start the shield drifts one
        /// point back toward the equipment Defense (0).
        /// </summary>
        [Theory]
        [InlineData("Canvas/DropZonePlayerDeck")]
        [InlineData("Canvas/DropZonePlayerStatsPanel")]
        public void ShieldCardsParryTheEnemiesTurn(string _zone)
        {
            using (GameSession game = Fight())
            {
                string screen = game.Run("show");
                for (int turn = 0; turn < 6 && SlotOf(screen, "DefensivePosition") == null; turn++)
                {
                    screen = game.Run("drag Canvas/Hand/" + SlotOf(screen, "QuickAttack", "Kick") + "Player Canvas/DropZonePlayerDeck", "wait 12", "show");
                }
                int life = Stat(screen, "PlayerLife");
                int shield = Stat(screen, "PlayerShield");
                string after = game.Run("drag Canvas/Hand/" + SlotOf(screen, "DefensivePosition") + "Player " + _zone, "wait 12", "show");
                Assert.Equal(life, Stat(after, "PlayerLife"));
                Assert.Equal(shield + 1, Stat(after, "PlayerShield"));
            }
        }

        /// <summary>
        /// An attack card on a Rat takes its top damage off the Rat's life (no defence); the two
        /// Rats alive then bite for 2 each through a shield of 0.
        /// </summary>
        [Fact]
        public void AnAttackCardHitsTheEnemyAndTheEnemiesBiteBack()
        {
            using (GameSession game = Fight())
            {
                string screen = game.Run("show");
                for (int turn = 0; turn < 6 && SlotOf(screen, "QuickAttack", "Kick") == null; turn++)
                {
                    screen = game.Run("drag Canvas/Hand/LeftPlayer Canvas/DropZonePlayerDeck", "wait 12", "show");
                }
                game.Run("wait 3");
                screen = game.Run("show");
                string side = SlotOf(screen, "QuickAttack", "Kick");
                int damage = Card(screen, side) == "QuickAttack" ? 3 : 2;
                int life = Stat(screen, "PlayerLife");
                int biteDamage = Math.Max(0, 2 - Stat(screen, "PlayerShield")) * 2;
                string after = game.Run("drag Canvas/Hand/" + side + "Player Canvas/DropZoneLeftEnemy", "wait 12", "show");
                Assert.Equal(5 - damage, Stat(after, "LeftEnemyLife"));
                Assert.Equal(life - biteDamage, Stat(after, "PlayerLife"));
                Assert.Equal(10, Stat(after, "PlayerEnergy"));
            }
        }

        /// <summary>
        /// A Mage with a deck of FireBalls (Fire 2, Mana -1): the right Rat's fire marker shows 2, burns it at the end of the
        /// enemies' turn down to 1, then to 0, where it hides; the left Rat's shows 2, then 3 with a second FireBall,
        /// whose burn kills it, and the dead Rat's marker hides.
        /// </summary>
        [Fact]
        public void FireBallsShowTheRatsFireMarkersBurningDown()
        {
            using (GameSession game = Fight(() =>
            {
                foreach (AbilityCardInstanceData card in EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).AbilityCardOwned)
                {
                    card.EquippedQuantity = card.AbilityCardEnum == AbilityCardEnum.FireBall ? 6 : 0;
                }
            }, "Mage"))
            {
                string screen = game.Run("show");
                Assert.Contains("Canvas/RightEnemyFireMarker/canvasGroup alpha=0", screen);
                // A card of two effects shows both values.
                Assert.Contains("Canvas/LeftPlayer/FireBall(Clone)/text text=\"-1\"", screen);
                screen = game.Run("drag Canvas/Hand/LeftPlayer Canvas/DropZoneRightEnemy", "wait 3", "show");
                Assert.Contains("Canvas/RightEnemyFireMarker/canvasGroup alpha=1", screen);
                Assert.Equal(2, Stat(screen, "RightEnemyFireMarker"));
                screen = game.Run("wait 9", "show");
                Assert.Equal(3, Stat(screen, "RightEnemyLife"));
                Assert.Equal(1, Stat(screen, "RightEnemyFireMarker"));
                screen = game.Run("drag Canvas/Hand/LeftPlayer Canvas/DropZoneLeftEnemy", "wait 12", "show");
                Assert.Equal(2, Stat(screen, "RightEnemyLife"));
                Assert.Contains("Canvas/RightEnemyFireMarker/canvasGroup alpha=0", screen);
                Assert.Equal(1, Stat(screen, "LeftEnemyFireMarker"));
                screen = game.Run("drag Canvas/Hand/LeftPlayer Canvas/DropZoneLeftEnemy", "wait 3", "show");
                Assert.Equal(3, Stat(screen, "LeftEnemyFireMarker"));
                screen = game.Run("wait 9", "show");
                Assert.Equal(0, Stat(screen, "LeftEnemyLife"));
                Assert.Contains("Canvas/LeftEnemyFireMarker/canvasGroup alpha=0", screen);
            }
        }

        /// <summary>
        /// Rats whose Bite also gives the player HiveInvulnerability 1, in a copy of the assets: each of
        /// the two Rats alive adds 2 to the player's invulnerability marker, which shows 4 after the
        /// enemies' turn.
        /// </summary>
        [Fact]
        public void AnInvulnerabilityEffectOnThePlayerShowsOnItsMarker()
        {
            string assets = Path.Combine(Path.GetTempPath(), "card-dungeon-tests", Guid.NewGuid().ToString("N"), "Assets");
            GameSession.CopyFolder(GameSession.AssetsFolder(), assets);
            string database = Path.Combine(assets, "PrefabAssets.json");
            const string bite = "\"logicEffectClass\": {\"botEffectsLogic\": [{\"effect\": \"Physic\", \"values\": [2]}";
            File.WriteAllText(database, File.ReadAllText(database).Replace(bite, bite + ", {\"effect\": \"HiveInvulnerability\", \"values\": [1]}"));
            string previous = Environment.GetEnvironmentVariable("GAME_ASSETS_DIR");
            Environment.SetEnvironmentVariable("GAME_ASSETS_DIR", assets);
            try
            {
                using (GameSession game = Fight())
                {
                    string screen = game.Run("drag Canvas/Hand/LeftPlayer Canvas/DropZonePlayerDeck", "wait 12", "show");
                    Assert.Equal(4, Stat(screen, "PlayerInvulnerabilityMarker"));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_ASSETS_DIR", previous);
            }
        }

        /// <summary>
        /// A card for the stats panel is not taken by an enemy: its drop zone is not lit, nothing
        /// is played and the card stays in the hand; once dropped, no drag is reported active.
        /// </summary>
        [Fact]
        public void ASelfCardDroppedOnAnEnemyIsNotPlayed()
        {
            using (GameSession game = Fight())
            {
                string screen = game.Run("show");
                for (int turn = 0; turn < 6 && SlotOf(screen, "DefensivePosition") == null; turn++)
                {
                    screen = game.Run("drag Canvas/Hand/" + SlotOf(screen, "QuickAttack", "Kick") + "Player Canvas/DropZonePlayerDeck", "wait 12", "show");
                }
                string side = SlotOf(screen, "DefensivePosition");
                string after = game.Run("drag Canvas/Hand/" + side + "Player Canvas/DropZoneLeftEnemy", "wait 12", "show");
                Assert.Equal(Stat(screen, "PlayerLife"), Stat(after, "PlayerLife"));
                Assert.Equal(Stat(screen, "PlayerShield"), Stat(after, "PlayerShield"));
                Assert.Equal("DefensivePosition", Card(after, side));
                Assert.False(EventManager.Invoke<bool>(DungeonGameTopics.DragIsActive));
            }
        }
        /// <summary>
        /// Kick costs 1 energy: with none left its enemy zones are not lit and the drop on a Rat
        /// does nothing, while the deck still takes it as a discard.
        /// </summary>
        [Fact]
        public void AnUnpayableCardIsOnlyTakenAsADiscard()
        {
            using (GameSession game = Fight())
            {
                string screen = game.Run("show");
                for (int turn = 0; turn < 8 && SlotOf(screen, "Kick") == null; turn++)
                {
                    screen = game.Run("drag Canvas/Hand/LeftPlayer Canvas/DropZonePlayerDeck", "wait 12", "show");
                }
                string side = SlotOf(screen, "Kick");
                EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest).CurrentEnergy = 0;
                string refused = game.Run("drag Canvas/Hand/" + side + "Player Canvas/DropZoneLeftEnemy", "wait 12", "show");
                Assert.Equal(5, Stat(refused, "LeftEnemyLife"));
                Assert.Equal(Stat(screen, "PlayerShield"), Stat(refused, "PlayerShield"));
                string discarded = game.Run("drag Canvas/Hand/" + side + "Player Canvas/DropZonePlayerDeck", "wait 12", "show");
                Assert.Equal(5, Stat(discarded, "LeftEnemyLife"));
                Assert.Equal(2, Stat(discarded, "PlayerEnergy"));
            }
        }

        /// <summary>
        /// The exit is hidden while the room is fought; clearing it dissolves the dead enemies' cards (the
        /// WebTrap's, which has no ability pattern, among them), adds the chest that the room's pool rolls
        /// (Common) and shows the exit, whose go-ahead enters the next room (the boss room of three Rats)
        /// with the enemies dealt anew.
        /// </summary>
        [Fact]
        public void ClearingTheRoomGivesAChestAndGoAheadEntersTheNextRoom()
        {
            using (GameSession game = Fight(Tough))
            {
                Assert.Contains("Canvas/LevelExit/goAheadHitbox [button, not interactable]", game.Run("show"));
                string cleared = ClearRoom(game);
                Assert.DoesNotContain("Canvas/MidEnemy/Slot/WebTrap(Clone)", cleared);
                Assert.Contains("Canvas/LevelExit/goAheadHitbox [button]", cleared);
                Assert.Contains("Canvas/CommonChest/value text=\"1\"", cleared);

                string next = game.Run("click Canvas/LevelExit/goAheadHitbox", "wait 10", "show");
                Assert.Contains("Canvas/Room/currentRoom text=\"2\"", next);
                Assert.Contains("Canvas/LevelExit/goAheadHitbox [button, not interactable]", next);
                foreach (string side in Sides)
                {
                    Assert.Equal(5, Stat(next, side + "EnemyLife"));
                    Assert.Matches("Canvas/" + side + "Enemy/Slot/Rat\\(Clone\\)", next);
                }
            }
        }

        /// <summary>
        /// Leaving after the first room: half the dungeon's rooms reached is kept as its completion,
        /// the chest opens into its card (clicked open, then faded), the card is added to the owned
        /// equipment and saved, the beta panel comes up and its click opens the feedback survey, and the run
        /// ends at the Inn.
        /// </summary>
        [Fact]
        public void LeavingEarlyOpensTheChestsIntoOwnedCardsAndReturnsToTheInn()
        {
            using (GameSession game = Fight(Tough))
            {
                ClearRoom(game);
                string loot = game.Run("click Canvas/LevelExit/exitButton", "wait 10", "show");
                Assert.Contains("Canvas/LootShower alpha=1", loot);
                Assert.Contains("Canvas/LootShower/ChestAnimation/cardParent/RustySword(Clone)", loot);
                Assert.Contains("Canvas/Beta [button] alpha=1", loot);
                Assert.Contains("{\"name\":" + (int)EquipmentCardEnum.RustySword + ",", game.SaveFile("PlayerEconomy"));
                Assert.Contains("\"completionPercent\":50", game.SaveFile("DungeonSettings"));
                // The beta panel's click opens the feedback survey.
                Assert.Contains("OpenURL: https://survey.example/to/beta-feedback", game.Run("click Canvas/Beta", "wait 1"));

                Assert.Contains("SPAWNING CARD", game.Run("click Canvas/LootShower/ChestAnimation/chestButton", "wait 3"));
                Assert.Contains("End of loot sequence", game.Run("click Canvas/LootShower/ChestAnimation/cardFadeButton", "wait 3"));
                Assert.Contains("Canvas/ToDungeonChoose [button]", game.Run("wait 6", "show"));
            }
        }

        /// <summary>
        /// The boss room cleared on a first visit: a Legendary chest beside the first room's
        /// Common one, the dungeon at 100 %, the next dungeon unlocked, the Boss1 achievement, the
        /// boss slides, both chests opened, the unlock panel with the elite card SpiderInfection
        /// added to the owned abilities, then the Inn.
        /// </summary>
        [Fact]
        public void BeatingTheBossUnlocksTheNextDungeonAndTheEliteCard()
        {
            using (GameSession game = Fight(Tough))
            {
                ClearRoom(game);
                game.Run("click Canvas/LevelExit/goAheadHitbox", "wait 10");
                string boss = ClearRoom(game);
                Assert.Contains("Canvas/LegendaryChest/value text=\"1\"", boss);
                Assert.Contains("Canvas/CommonChest/value text=\"1\"", boss);
                string settings = game.SaveFile("DungeonSettings");
                Assert.Contains("\"completionPercent\":100", settings);
                Assert.Matches("^\\{\"Items\":\\[\\{[^}]*\\},\\{[^}]*\"unlocked\":true", settings);
                Assert.True(Reached(game, AchievementName.Boss1));

                game.Run("click", "wait 2", "click", "wait 2", "click", "wait 2", "click", "wait 8");
                for (int chest = 0; chest < 2; chest++)
                {
                    Assert.Contains("SPAWNING CARD", game.Run("click Canvas/LootShower/ChestAnimation/chestButton", "wait 3"));
                    game.Run("click Canvas/LootShower/ChestAnimation/cardFadeButton", "wait 3");
                }
                Assert.Contains("Canvas/EliteCardUnlock/parchmentText text=\"You have unlocked a new dungeon!\"", game.Run("wait 2", "show"));
                Assert.Contains("You have unlocked a new heroic skill!", game.Run("click", "wait 2", "show"));
                Assert.Contains("\"abilityCardEnum\":" + (int)AbilityCardEnum.SpiderInfection + ",", game.SaveFile("PlayerAbilities"));
                Assert.Contains("Canvas/ToDungeonChoose [button]", game.Run("click", "wait 8", "show"));
            }
        }

        /// <summary>
        /// The room's enemies brought down to 1 life and no shield, burning for 1: the burns at the end
        /// of the enemies' turn clear the room.
        /// </summary>
        static void Weaken()
        {
            foreach (MonsterDungeonData monster in EventManager.Invoke<DungeonGameData>(Topic.DungeonGameDataReferenceRequest).LevelMonsters)
            {
                monster.possibleEnemiesInstanceData.currentHealth = 1;
                monster.possibleEnemiesInstanceData.currentDefense = 0;
                monster.possibleEnemiesInstanceData.currentFireMarker = 1;
            }
        }

        /// <summary>
        /// A player at the Inn (tough, with a Physic buff of 50 and 200 gold) who travels to the unlocked
        /// SecretDungeon and clears its first room by the burns.
        /// </summary>
        static GameSession SecretDungeonFirstRoomCleared()
        {
            GameSession game = new GameSession();
            game.ReachInn();
            Tough();
            PlayerEconomy economy = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest);
            Array.Find(economy.EquipmentBuffs, x => x.statName == BuffEquipmentCard.Physic).Value = 50;
            economy.CurrentGold = 200;
            EventManager.Invoke<SecretDungeonStatistic, int>(Topic.GetSecretDungeonStatisticRequest, 0).Unlocked = true;
            game.Run("click Canvas/ToDungeonChoose", "wait 3", "click Canvas/SecretDungeon", "click Canvas/Travel", "wait 9");
            Weaken();
            game.Run("drag Canvas/Hand/LeftPlayer Canvas/DropZonePlayerDeck", "wait 12");
            return game;
        }

        /// <summary>
        /// Leaving the secret dungeon after its first room keeps the rooms reached as the secret
        /// dungeon's own completion and opens the loot.
        /// </summary>
        [Fact]
        public void LeavingTheSecretDungeonEarlyKeepsItsCompletionAndOpensTheLoot()
        {
            using (GameSession game = SecretDungeonFirstRoomCleared())
            {
                Assert.Contains("Canvas/LootShower alpha=1", game.Run("click Canvas/LevelExit/exitButton", "wait 10", "show"));
                Assert.Matches("\"completionPercent\":[1-9]", game.SaveFile("SecretDungeonSettings"));
            }
        }

        /// <summary>
        /// The last secret dungeon (SecretDungeon, the only one) beaten on a first visit, its boss room
        /// cleared by the burns at the end of the enemies' turn or by the player's own cards (with a
        /// Physic buff of 50 against the Golems' shields): the victory goes on to the boss slides and
        /// the loot.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void BeatingTheLastSecretDungeonsBossGoesOnToTheLoot(bool _byBurns)
        {
            using (GameSession game = SecretDungeonFirstRoomCleared())
            {
                game.Run("click Canvas/LevelExit/goAheadHitbox", "wait 10");
                if (_byBurns)
                {
                    Weaken();
                }
                string boss = _byBurns ? game.Run("drag Canvas/Hand/LeftPlayer Canvas/DropZonePlayerDeck", "wait 12", "show") : ClearRoom(game);
                Assert.Contains("Canvas/LegendaryChest/value text=\"1\"", boss);
                Assert.Contains("\"completionPercent\":100", game.SaveFile("SecretDungeonSettings"));
                Assert.Contains("Canvas/LootShower alpha=1", game.Run("click", "wait 2", "click", "wait 2", "click", "wait 2", "click", "wait 8", "show"));
            }
        }

        /// <summary>
        /// Experience won in the run levels up within the dungeon (95 banked + a Rat's 10 passes
        /// the first threshold of 100, 5 carried over; 75 banked + the room's 25 reaches it exactly)
        /// and is banked on leaving: level 2 and one free ability point.
        /// </summary>
        [Theory]
        [InlineData(95, 20)]
        [InlineData(75, 0)]
        public void ExperienceFromKillsLevelsUpAndIsBankedOnLeaving(int _banked, int _left)
        {
            using (GameSession game = Fight(() =>
            {
                Tough();
                EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest).PlayerExperience.CurrentPermanentExp = _banked;
            }))
            {
                string cleared = ClearRoom(game);
                Assert.Contains("Canvas/PlayerExperience/repoDungeonGamePlayerExperience/text text=\"Lvl 1+\"", cleared);
                string left = game.Run("click Canvas/LevelExit/exitButton", "wait 10", "show");
                Assert.Contains("Canvas/PlayerExperience/repoDungeonGamePlayerExperience/text text=\"Lvl 2\"", left);
                Assert.Contains("\"currentPermanentLevel\":2", game.SaveFile("PlayerStats"));
                Assert.Contains("\"currentPermanentExp\":" + _left + ",", game.SaveFile("PlayerStats"));
                Assert.Contains("\"totalAbilityPoints\":1,\"spentAbilityPoints\":0,\"freeAbilityPoints\":1", game.SaveFile("PlayerAbilities"));
            }
        }

        /// <summary>
        /// A player with 2 life dies to the first Bites that pass the shield: the loss screen, the DeathBronze
        /// achievement, nothing banked, and its button back to the Inn.
        /// </summary>
        [Fact]
        public void DyingShowsTheLossScreenAndReturnsToTheInn()
        {
            using (GameSession game = Fight(() =>
            {
                PlayerEconomy economy = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest);
                economy.BaseLife = 2;
                economy.MaxLife = 2;
            }))
            {
                string dead = game.Run("show");
                for (int turn = 0; turn < 8 && Stat(dead, "PlayerLife") > 0; turn++)
                {
                    dead = PlayTurn(game, dead);
                }
                Assert.Equal(0, Stat(dead, "PlayerLife"));
                Assert.Contains("Canvas/Gameover alpha=1", dead);
                Assert.Contains("Canvas/Gameover/backToInnHitbox [button]", dead);
                Assert.True(Reached(game, AchievementName.DeathBronze));
                Assert.Contains("\"currentPermanentExp\":0", game.SaveFile("PlayerStats"));
                Assert.Contains("Canvas/ToDungeonChoose [button]", game.Run("click Canvas/Gameover/backToInnHitbox", "wait 8", "show"));
            }
        }

        /// <summary>
        /// Giving up shows the surrender look of the loss screen and returns to the Inn.
        /// </summary>
        [Fact]
        public void GivingUpShowsTheSurrenderScreenAndReturnsToTheInn()
        {
            using (GameSession game = Fight())
            {
                string gaveUp = game.Run("click Canvas/GiveUp/button", "wait 3", "show");
                Assert.Contains("Canvas/Gameover/otherText text=\"Run, boy, run!\"", gaveUp);
                Assert.Contains("Canvas/Gameover alpha=1", gaveUp);
                Assert.Contains("Canvas/ToDungeonChoose [button]", game.Run("click Canvas/Gameover/backToInnHitbox", "wait 8", "show"));
            }
        }
    }
}
