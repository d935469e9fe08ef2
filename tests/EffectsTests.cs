/*
 * Checks the effect player, the card movers and the primary-stat widgets by building small scenes
 * of real components, invoking EventManager topics the way the game's managers do, and stepping
 * the engine clock with Engine.Frame and Engine.Wait so that each state is checked at a known
 * time. Board places three hotspots at fixed positions and adds the EffectsRepo and EffectsManager
 * pair, plus a Caller that awaits the coroutines the topics return. Listeners registered without a
 * scene owner are kept in `added`, and Dispose removes them after Engine.Reset, so later tests do
 * not receive them.
 */
using System;
using System.Collections.Generic;
using Package.EventManager;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The managers of issue 9 (the card and effect player, the primary-stat widgets of the fight),
    /// in a small scene of the real managers and repos, through the topics that
    /// ManagerDungeonGameAdventure and the inventory and shop invoke.
    /// </summary>
    public class EffectsTests : IDisposable
    {
        /// <summary>
        /// The three positions differ, so a test can tell from an object's position alone which
        /// hotspot it reached; the deck is where both the effect path and the deployed card start.
        /// </summary>
        static readonly Vector3 deck = new Vector3(0, 100, 0);
        static readonly Vector3 shield = new Vector3(300, 100, 0);
        static readonly Vector3 leftPlayer = new Vector3(100, 0, 0);

        /// <summary>
        /// Both fields are assigned only inside Board's scene builder, or inside the stat test's
        /// own builder, so they are null until one of those has run.
        /// </summary>
        EffectsRepo repo;
        ManagerTests.Caller caller;

        /// <summary>
        /// The listeners this test added for the scenes' other managers, removed at its end (they
        /// have no scene object as owner).
        /// </summary>
        readonly List<KeyValuePair<Enum, Delegate>> added = new List<KeyValuePair<Enum, Delegate>>();

        /// <summary>
        /// Every object destroyed and the test's own listeners removed.
        /// </summary>
        public void Dispose()
        {
            // The stored pairs hold the same delegate instances that were passed to AddListener,
            // which is why each test keeps its listener in a variable before registering it.
            Engine.Reset();
            foreach (KeyValuePair<Enum, Delegate> listener in added)
            {
                EventManager.RemoveListener(listener.Key, listener.Value);
            }
        }

        /// <summary>
        /// The board's hotspots and the effects manager over its repo (whose pools are built in Start).
        /// </summary>
        void Board(Action _more = null)
        {
            // The optional callback runs inside the same scene build, after the effects manager
            // and the caller exist, so a test can register extra topics in that scene before the
            // first frame.
            ManagerTests.Scene(() =>
            {
                HotspotsManager hotspots = new GameObject("Hotspots").AddComponent<HotspotsManager>();
                List<HotSpot> spots = new List<HotSpot>();
                // Each hotspot becomes a child object named after its enum value, placed at the
                // vector paired with it, and carries a HotSpot whose hotspotName is that value.
                foreach (KeyValuePair<HotSpots, Vector3> spot in new Dictionary<HotSpots, Vector3> { { HotSpots.PlayerDeck, deck }, { HotSpots.PlayerShield, shield }, { HotSpots.LeftPlayer, leftPlayer } })
                {
                    GameObject go = new GameObject(spot.Key.ToString());
                    go.transform.SetParent(hotspots.transform);
                    go.transform.position = spot.Value;
                    HotSpot hotSpot = go.AddComponent<HotSpot>();
                    hotSpot.hotspotName = spot.Key;
                    spots.Add(hotSpot);
                }
                // The array is assigned after the loop, so the manager receives all three spots at
                // once.
                hotspots.hotSpots = spots.ToArray();
                GameObject effects = new GameObject("Effects");
                repo = effects.AddComponent<EffectsRepo>();
                effects.AddComponent<EffectsManager>();
                caller = new GameObject("Caller").AddComponent<ManagerTests.Caller>();
                _more?.Invoke();
            });
            // One frame after the build lets Start run and fill the repo's pools; the tests read
            // the pools right after Board returns.
            Engine.Frame();
        }

        /// <summary>
        /// Counts pooled objects whose own active flag is set (activeSelf, not activeInHierarchy).
        /// An empty pool, or one with nothing in use, gives 0.
        /// </summary>
        static int Active(List<GameObject> _pool)
        {
            return _pool.FindAll(_object => _object.activeSelf).Count;
        }

        [Fact]
        public void DiscardEffectTravelsToTheShieldAndEndsWithTheDefenseBonus()
        {
            Board();
            List<GameObject> defense = repo.GetAttackPool(EffectBaseType.Defense);
            List<GameObject> bonus = repo.endingsDictionary[EffectSpecificEnding.DefenseBonus].pool;

            // As ManagerDungeonGameAdventure for a card dropped on the deck, which yields on it.
            caller.Await(EventManager.Invoke<Coroutine, GenerateEffect[]>(EffectTopics.PlayEffectRequest, new GenerateEffect[] { new GenerateEffect(PathName.SingleStraight, EffectBaseType.Defense, HotSpots.PlayerDeck, HotSpots.PlayerShield, EffectGeneralEnding.Bonus, 0.3f) }));
            // One frame is enough for the effect to be drawn from the Defense pool: exactly one
            // object is active, and no ending has appeared yet.
            Engine.Frame();
            Assert.Equal(1, Active(defense));
            Assert.Equal(0, Active(bonus));

            // The GenerateEffect travel time is 0.3 s, so waiting 0.4 s leaves 0.1 s of slack. By
            // then the awaited coroutine has finished, the effect object has gone back to its
            // pool, and the Bonus ending shows at the PlayerShield target (300, 100, 0).
            Engine.Wait(0.4f);
            Assert.True(caller.done);
            Assert.Equal(0, Active(defense));
            GameObject ending = bonus.Find(_object => _object.activeSelf);
            Assert.Equal(shield, ending.transform.position);

            // After a further 1.1 s the ending is inactive again, which fixes the ending's
            // lifetime below that span.
            Engine.Wait(1.1f);
            Assert.Equal(0, Active(bonus));
        }

        [Fact]
        public void DeployCardMovesTheCardFromTheDeckToItsPlace()
        {
            Board();
            GameObject card = new GameObject("Card");

            // The returned coroutine is handed to the caller; the card is moved to the start
            // hotspot at once, before any frame has run.
            caller.Await(EventManager.Invoke<Coroutine, GameObject, HotSpots, HotSpots, float>(EffectTopics.DeployCardRequest, card, HotSpots.PlayerDeck, HotSpots.LeftPlayer, ConstantValues.DEPLOYCARDSPEED));
            Assert.Equal(deck, card.transform.position);

            // DEPLOYCARDSPEED is used here as a duration in seconds. After it plus 0.1 s the
            // coroutine is done and the card sits at LeftPlayer (100, 0, 0).
            Engine.Wait(ConstantValues.DEPLOYCARDSPEED + 0.1f);
            Assert.True(caller.done);
            Assert.Equal(leftPlayer, card.transform.position);
        }

        [Fact]
        public void FlipReplacesTheSlotsCardHalfWayAndTurnsBack()
        {
            // The inventory's card instantiation, which the flip asks for the new card.
            Board(() =>
            {
                // The topic is registered as a Function with the same four type arguments. The
                // listener ignores the bool and instantiates the card under the given parent
                // without keeping its world position.
                EventManager.AddEvent<GameObject, GameObject, RectTransform, bool>(Inventory_Topics.InstantiateCard, TopicType.Function);
                EventManager.CustomFunction<GameObject, GameObject, RectTransform, bool> instantiate = (_card, _parent, _hidden) => UnityEngine.Object.Instantiate(_card, _parent, false);
                EventManager.AddListener(Inventory_Topics.InstantiateCard, instantiate);
                added.Add(new KeyValuePair<Enum, Delegate>(Inventory_Topics.InstantiateCard, instantiate));
            });
            RectTransform slot = new GameObject("Slot").AddComponent<RectTransform>();
            // A start of 1 degree on z, rather than zero, lets the last assertion show that the
            // flip returns to the original rotation instead of resetting it.
            slot.eulerAngles = new Vector3(0, 0, 1f);
            GameObject oldCard = new GameObject("OldCard");
            oldCard.transform.SetParent(slot, false);
            // A second child placed after the old card checks that the new card takes sibling
            // index 0 while the overlay stays last.
            new GameObject("Overlay").transform.SetParent(slot, false);
            // The new card's clone is checked with StartsWith, because instantiation appends a
            // suffix to the name.
            GameObject prefab = Engine.CreateAsset("NewCard");
            prefab.AddComponent<RectTransform>();

            // As ManagerInventoryShop_Shop when it deals its offer.
            EventManager.Invoke(EffectTopics.FlipAndChangeInventoryCardRequest, new RotationCardsParameterClass("Shop", prefab, slot, RotationDirection.Right, false, false));
            // At 0.15 s the slot is mid-turn: the old card is still the first child and the y
            // rotation is over 10 degrees.
            Engine.Wait(0.15f);
            Assert.Equal("OldCard", slot.GetChild(0).name);
            Assert.True(Mathf.Abs(slot.eulerAngles.y) > 10f);

            // At 0.65 s in total the swap is complete. The old card reads as null through Unity's
            // equality for destroyed objects, and the rotation is back within 0.01 of where it
            // started.
            Engine.Wait(0.5f);
            Assert.Equal(2, slot.childCount);
            Assert.StartsWith("NewCard", slot.GetChild(0).name);
            Assert.Equal("Overlay", slot.GetChild(1).name);
            Assert.True(oldCard == null);
            Assert.True(Vector3.Distance(new Vector3(0, 0, 1f), slot.eulerAngles) < 0.01f);
        }

        [Fact]
        public void DealtEnemyShowsItsLifeAndShieldAndTakesDamageAlsoAfterAReload()
        {
            // Maximum health 12 with base defense 4; the later hit to 6 therefore gives a fill of
            // 6 / 12 = 0.5.
            MonsterDungeonData monster = new MonsterDungeonData();
            monster.possibleEnemiesInstanceData = new PossibleEnemiesInstanceData((PossibleEnemies)0);
            monster.possibleEnemiesInstanceData.maxHealth = 12;
            monster.possibleEnemiesInstanceData.baseDefense = 4;
            DungeonGameData dungeonGameData = new DungeonGameData();
            dungeonGameData.LevelMonsters = new List<MonsterDungeonData> { monster };
            // The saved run's data, as ManagerPlayerData serves it.
            EventManager.CustomFunction<DungeonGameData> data = () => dungeonGameData;
            // Recorded only once, before the loop, even though each of the two scene loads
            // registers this delegate.
            added.Add(new KeyValuePair<Enum, Delegate>(Topic.DungeonGameDataReferenceRequest, data));
            Action build = () =>
            {
                EventManager.AddEvent<DungeonGameData>(Topic.DungeonGameDataReferenceRequest, TopicType.Function);
                EventManager.AddListener(Topic.DungeonGameDataReferenceRequest, data);
                // Each load builds two widgets. The Life one holds a RepoDungeonGameContainerStat,
                // the Shield one a RepoDungeonGamePrimaryPlusAnimator, and both get a
                // ManagerDungeonGamePrimaryStat.
                foreach (PrimaryStat stat in new[] { PrimaryStat.Life, PrimaryStat.Shield })
                {
                    GameObject go = new GameObject("LeftEnemy" + stat);
                    if (stat == PrimaryStat.Shield)
                    {
                        go.AddComponent<RepoDungeonGamePrimaryPlusAnimator>();
                    }
                    else
                    {
                        go.AddComponent<RepoDungeonGameContainerStat>();
                    }
                    ManagerDungeonGamePrimaryStat manager = go.AddComponent<ManagerDungeonGamePrimaryStat>();
                    // The fields are set by name. The topics invoked below are strings built from
                    // the same enemy name, stat and topic suffix.
                    Host.Scenes.Set(manager, "characterEnum", CharacterEnum.LeftEnemy);
                    Host.Scenes.Set(manager, "primaryStat", stat);
                }
                caller = new GameObject("Caller").AddComponent<ManagerTests.Caller>();
            };
            string enemy = CharacterEnum.LeftEnemy.ToString();

            // A second scene load points the same stat owners at the new widgets.
            for (int load = 0; load < 2; load++)
            {
                // Engine.Find runs again on every pass, so the assertions read the widgets of the
                // scene that was just loaded.
                ManagerTests.Scene(build);
                RepoDungeonGameContainerStat life = Engine.Find("LeftEnemyLife").GetComponent<RepoDungeonGameContainerStat>();
                RepoDungeonGamePrimaryPlusAnimator armor = Engine.Find("LeftEnemyShield").GetComponent<RepoDungeonGamePrimaryPlusAnimator>();
                // With no topic invoked yet, the life widget is still fully transparent after 0.5
                // s.
                Engine.Wait(0.5f);
                Assert.Equal(0f, life.canvasGroup.alpha);

                // As ManagerDungeonGameAdventure when it deals the enemy card to the left place.
                EventManager.Invoke(enemy + PrimaryStat.Life + PrimaryStatTopics.PrimaryStatInitialization);
                EventManager.Invoke<Coroutine, Visibility>(enemy + PrimaryStat.Life + PrimaryStatTopics.PrimaryStatVisibility, Visibility.On);
                // The Frozen state is read back later as the animator's DefenseState integer.
                EventManager.Invoke<ShieldState>(enemy + PrimaryStat.Shield + ShieldTopics.ArmorStateChanged, ShieldState.Frozen);
                EventManager.Invoke<Coroutine, int>(enemy + PrimaryStat.Life + PrimaryStatTopics.PrimaryStatNewValue, 12);
                EventManager.Invoke<Coroutine, Visibility>(enemy + PrimaryStat.Shield + PrimaryStatTopics.PrimaryStatVisibility, Visibility.On);
                // The shield value goes through ReinitializeShieldValue rather than
                // PrimaryStatNewValue, and it shows up as the text "4".
                EventManager.Invoke<int>(enemy + PrimaryStat.Shield + ShieldTopics.ReinitializeShieldValue, 4);
                Engine.Wait(1f);
                // With 12 of a maximum of 12, the fill is 12 / 12 = 1.
                Assert.Equal(1f, life.canvasGroup.alpha);
                Assert.Equal("12", life.text.text);
                Assert.Equal(1f, life.image.fillAmount);
                Assert.Equal("4", armor.text.text);
                Assert.Equal((int)ShieldState.Frozen, armor.animator.GetInteger("DefenseState"));

                // A hit awaited by the fight.
                caller.Await(EventManager.Invoke<Coroutine, int>(enemy + PrimaryStat.Life + PrimaryStatTopics.PrimaryStatNewValue, 6));
                // The awaited hit finishes within the variation time plus 0.1 s; the fill of 0.5
                // is compared to 3 decimals.
                Engine.Wait(ConstantValues.PRIMARYSTATVARIATIONTIME + 0.1f);
                Assert.True(caller.done);
                Assert.Equal("6", life.text.text);
                Assert.Equal(0.5f, life.image.fillAmount, 3);
            }
        }
    }
}
