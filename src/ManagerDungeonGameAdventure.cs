/*
 * Runs one dungeon card battle, from scene start to the return to the inn. Start fetches the
 * player stats, economy and dungeon data through EventManager requests, generates a dungeon,
 * builds a shuffled player deck and the first room's monsters, and deals three enemy and three
 * player cards. Each PlayerActionDataSend event starts GameTurnCo, which wraps the player's action
 * in marker ticks, the enemy turn and regeneration, then checks for death and a cleared room.
 * Every stat change passes through ModifyPrimaryStat or HandleAoeEffect, which read the shared
 * fields attacker, effectReceiver, effectGiver and startingPoint that callers set first. A cleared
 * boss room leads to LootPhaseCo, which grants loot and loads the inn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.UI;
using EventManager = Package.EventManager.EventManager;

/// <summary>
/// Extends ManagerBaseClass by overriding its three event-registration hooks, each calling the base
/// version first, and reads the inherited debugMode flag. LevelMonsters index i is addressed as
/// CharacterEnum value i + 1, and the player's table positions 0, 1 and 2 hold PlayerDeck entries
/// 0, 1 and 2.
/// </summary>
public class ManagerDungeonGameAdventure : ManagerBaseClass {
    /// <summary>
    /// Maps each logic effect to the visual family used for particles and audio. GetGraphicEffect
    /// indexes this dictionary directly, so an Effects value missing here throws
    /// KeyNotFoundException.
    /// </summary>
    private static readonly Dictionary<Effects, EffectBaseType> graphicEffectsDictionary = new Dictionary<Effects, EffectBaseType>() {

        { Effects.Defense, EffectBaseType.Defense},
        { Effects.DefenseAOE, EffectBaseType.Defense},
        { Effects.DefenseFromFire, EffectBaseType.None},
        { Effects.DefenseFromIce, EffectBaseType.None},
        { Effects.DefenseFromPoison, EffectBaseType.None},
        { Effects.Energy, EffectBaseType.Stamina},
        { Effects.Fire, EffectBaseType.Fire},
        { Effects.FireAOE, EffectBaseType.Fire},
        { Effects.Gold, EffectBaseType.Gold},
        { Effects.Health, EffectBaseType.Life},
        { Effects.HealthAOE, EffectBaseType.Life},
        { Effects.HiveDefense, EffectBaseType.Defense},
        { Effects.HiveDefenseAOE, EffectBaseType.Defense},
        { Effects.HiveEnergy, EffectBaseType.Stamina},
        { Effects.HiveFire, EffectBaseType.Fire},
        { Effects.HiveHealth, EffectBaseType.Life},
        { Effects.HiveHealthAOE, EffectBaseType.Life},
        { Effects.HiveIce, EffectBaseType.Ice},
        { Effects.HiveInvulnerability, EffectBaseType.None},
        { Effects.HiveMagic, EffectBaseType.Magical},
        { Effects.HiveMana, EffectBaseType.Mana},
        { Effects.HivePhysic, EffectBaseType.Physical},
        { Effects.HivePoison, EffectBaseType.Poison},
        { Effects.Ice, EffectBaseType.Ice},
        { Effects.IceAOE, EffectBaseType.Ice},
        { Effects.Immediate, EffectBaseType.Physical},
        { Effects.ImmediateBuffable, EffectBaseType.None},
        { Effects.InvulnerabilityAOE, EffectBaseType.None},
        { Effects.Magic, EffectBaseType.Magical},
        { Effects.MagicAOE, EffectBaseType.Magical},
        { Effects.Mana, EffectBaseType.Mana},
        { Effects.NoFire, EffectBaseType.None},
        { Effects.NoIce, EffectBaseType.None},
        { Effects.NoInvulnerability, EffectBaseType.None},
        { Effects.NoPoison, EffectBaseType.None},
        { Effects.Physic, EffectBaseType.Physical},
        { Effects.PhysicAOE, EffectBaseType.Physical},
        { Effects.Poison, EffectBaseType.Poison},
        { Effects.PoisonAOE, EffectBaseType.Poison},
    };

    /// <summary>
    /// Filled by Start from EventManager reference requests. Start stops before dealing any card if
    /// this or either of the next two comes back null, and the other methods use all three without
    /// null checks.
    /// </summary>
    private DungeonGameData dungeonGameData = null;
    private PlayerStats playerStats = null;
    private PlayerEconomy playerEconomy = null;
    /// <summary>
    /// Player card GameObjects on the table, in the same order as the first three PlayerDeck
    /// entries: index 0 left, 1 mid, 2 right. TakeAPlayerCard appends and PlaceCardAtTheDeckEnd
    /// removes, so the list holds exactly two cards whenever a card is dealt to the right slot.
    /// </summary>
    private readonly List<GameObject> playerOnTableCards = new List<GameObject>();

    /// <summary>
    /// Defense value the player's shield drifts back toward, one point per turn, in
    /// CheckPrePlayerTurnEffects. It is set from the Defense equipment buff at game start, at each
    /// new room and by NoIce, and lowered by the ice markers the player gains after resistance.
    /// </summary>
    private int baseDefenseInThisRun = 0;

    /// <summary>
    /// Character currently receiving effects. It is None between actions; the turn coroutines set
    /// it before stat changes, and HandleActionOnEnemy swaps it to Player for a card's bottom
    /// effects and back to the enemy for its top effects.
    /// </summary>
    CharacterEnum effectReceiver = CharacterEnum.None;
    /// <summary>
    /// Who is acting: Player during the player's action and its after-effects, and the monster's
    /// CharacterEnum value during that monster's cast. Equipment damage bonuses apply only while it
    /// is Player, and ReturnHiveValue uses it minus one as a LevelMonsters index.
    /// </summary>
    CharacterEnum attacker = CharacterEnum.None;
    /// <summary>
    /// Hotspot where the next single-target visual effect starts; ModifyPrimaryStat reassigns it
    /// per stat, and HandleAoeEffect reads it as the origin of every AOE effect it builds.
    /// </summary>
    HotSpots startingPoint = HotSpots.None;
    /// <summary>
    /// Ending style given to the next generated effect; each ModifyPrimaryStat branch and each AOE
    /// target overwrites it before an effect is built.
    /// </summary>
    EffectGeneralEnding currentEffectGeneralEnding = EffectGeneralEnding.Damage;
    /// <summary>
    /// Hotspot where the next single-target visual effect ends.
    /// </summary>
    HotSpots endPoint = HotSpots.None;
    /// <summary>
    /// Set by the EndLootSequence listener; LootPhaseCo clears it before starting the loot sequence
    /// and waits until it turns true again.
    /// </summary>
    bool endSequence = false;
    /// <summary>
    /// Set when a boss falls in a dungeon whose CompletionPercent was not yet 100, so LootPhaseCo
    /// shows the unlock panel only after a first completion.
    /// </summary>
    bool showDungeonAndEroicCardPanel = false;

    /// <summary>
    /// Returned by the GetCanEscapeRequest function topic. GameTurnCo clears it at the start of
    /// each turn and only CheckPostEnemyTurnEffects sets it, so it stays false after a turn in
    /// which the player's own action clears the room.
    /// </summary>
    bool canClickEscapeKey = false;

    /// <summary>
    /// Hotspot of the card or character giving the current effect; ModifyPrimaryStat uses it as the
    /// origin of gains and as the destination when a player stat is drained.
    /// </summary>
    HotSpots effectGiver = HotSpots.None;
    /// <summary>
    /// Count of cards dealt since CallingPlayerCardsInitCo last reset it; TakeAEnemyCard and
    /// TakeAPlayerCard each add one, and deal sounds play only once it exceeds 6.
    /// </summary>
    int cardIndex = 0;

    /// <summary>
    /// Discard pile of played player cards. PlaceCardAtTheDeckEnd adds each played card here and,
    /// once PlayerDeck is down to its three table cards, shuffles this list, appends a DeepClone of
    /// it to the deck and empties it.
    /// </summary>
    List<PlayerAbilityDungeonData> usedCards = new List<PlayerAbilityDungeonData>();

    /// <summary>
    /// Looks up the visual family of a logic effect; used for effect particles and, through
    /// GetAudioClipRequest, for some attack sounds.
    /// </summary>
    public EffectBaseType GetGraphicEffect(Effects _logicEffect) {
        return graphicEffectsDictionary[_logicEffect];
    }

    /// <summary>
    /// Registers the topics this manager owns: the two-argument player action event, the new-level
    /// and loot-phase triggers, and a function topic that returns the escape state as a bool.
    /// </summary>
    protected override void AddEvents() {
        base.AddEvents();
        EventManager.AddEvent<PlayerSlotEnum, PossibleDropZone>(AdventureTopics.PlayerActionDataSend, TopicType.Event);

        EventManager.AddEvent(AdventureTopics.NewEnemyLevelRequest);
        EventManager.AddEvent(AdventureTopics.InitializeLootPhase);
        EventManager.AddEvent<bool>(AdventureTopics.GetCanEscapeRequest, TopicType.Function);
    }

    protected override void AddListeners() {
        base.AddListeners();
        // Each dropped card starts a new GameTurnCo. PlayerTurnCo is an iterator, so creating it
        // here runs none of its body; it runs only when GameTurnCo passes it to StartCoroutine.
        EventManager.AddListener(AdventureTopics.PlayerActionDataSend, (PlayerSlotEnum _playerSlotInvolved, PossibleDropZone _dropZoneInvolved) => {
            StartCoroutine(GameTurnCo(PlayerTurnCo(_playerSlotInvolved, _dropZoneInvolved)));
        });
        // Each request advances the player by exactly one room.
        EventManager.AddListener(AdventureTopics.NewEnemyLevelRequest, () => {
            StartCoroutine(StartingNewLevelCo());
        });
        // Lets other code start the loot phase, besides the boss-room path in GameTurnCo.
        EventManager.AddListener(AdventureTopics.InitializeLootPhase, () => {
            StartCoroutine(LootPhaseCo());
        });
        // Answers with the flag's value at the moment the function topic is invoked.
        EventManager.AddListener<bool>(AdventureTopics.GetCanEscapeRequest, () => {
            return canClickEscapeKey;
        });
    }

    protected override void AddListenersToExternalSceneEvents() {
        base.AddListenersToExternalSceneEvents();
        // Ends the WaitUntil in LootPhaseCo once the loot sequence reports that it has finished.
        EventManager.AddListener(LootTopics.EndLootSequence, () => {
            endSequence = true;


        });
    }

    /// <summary>
    /// Advances the player one room and replays the room setup: the position moves to the current
    /// node's first next-level coordinate, the chest scroll closes, the exit hides, a boss room
    /// gets its music, the room counter and discovered flag update, LevelMonsters is rebuilt and
    /// dealt, outlines return, base defense resets from equipment, and the new-room regeneration
    /// runs before input is enabled again.
    /// </summary>
    IEnumerator StartingNewLevelCo() {
        EventManager.Invoke(Topic.DisableUiInteractions);

        // List.Find returns null when no node has the player's coordinates, and the next line then
        // throws.
        LevelNode currentNode = dungeonGameData.DungeonInstanceData.nodes.Find(x => x.nodeCoordinates.nodeColumnPosition == dungeonGameData.DungeonInstanceData.playerColumnPosition && x.nodeCoordinates.nodeRowPosition == dungeonGameData.DungeonInstanceData.playerRowPosition);
        // Only the first entry of nextLevelNodeCoordinates is followed, so every node the player
        // can leave needs at least one.
        dungeonGameData.DungeonInstanceData.playerColumnPosition = currentNode.nextLevelNodeCoordinates[0].nodeColumnPosition;
        dungeonGameData.DungeonInstanceData.playerRowPosition = currentNode.nextLevelNodeCoordinates[0].nodeRowPosition;

        EventManager.Invoke(ParchmentType.Chests.ToString() + ScrollTopics.Close);


        // Waits for the exit's hide coroutine before looking up the new room.
        yield return EventManager.Invoke<Coroutine, Visibility>(LevelExitTopics.Visibility, Visibility.Off);

        // Looked up again because the coordinates changed above.
        currentNode = dungeonGameData.DungeonInstanceData.nodes.Find(x => x.nodeCoordinates.nodeColumnPosition == dungeonGameData.DungeonInstanceData.playerColumnPosition && x.nodeCoordinates.nodeRowPosition == dungeonGameData.DungeonInstanceData.playerRowPosition);
        if (currentNode.nodeType == NodeType.BossRoom) {
            EventManager.Invoke<Coroutine>(SoundManagerTopics.FadeOutMusicRequest);
            // The boss intro-and-loop request runs 1.5 s after the fade-out is requested, and this
            // coroutine does not wait for it.
            UtilitiesGen.CallMethod(1.5f, () => {
                EventManager.Invoke<Coroutine, AudioClipName, AudioClipName>(SoundManagerTopics.PlayIntroAndLoopRequest, AudioClipName.DungeonGame_Boss_Intro, AudioClipName.DungeonGame_Boss_Loop);
            });

        }

        // Room numbers shown to the player are one-based: column 0 shows room 1, column 4 shows
        // room 5.
        EventManager.Invoke(DungeonGameTopics.RoomNumberChanged, dungeonGameData.DungeonInstanceData.playerColumnPosition + 1);
        // Indexes nodes by the column number rather than searching by coordinates, so this marks
        // the current room only when the node at that list position is the one at the player's
        // column and row.
        EventManager.Invoke<DungeonInstanceData>(Topic.DungeonInstanceDataRequest).nodes[dungeonGameData.DungeonInstanceData.playerColumnPosition].discovered = true;

        // Must run before the deal below, which reads LevelMonsters entries 0, 1 and 2.
        CreateLevelMonstersDungeonVersion();

        // Waits for all three enemy cards, which are dealt one after another.
        yield return StartCoroutine(CallingEnemiesNewLevelCO());

        // Shows the three player card outlines again for the first action in the new room.
        EventManager.Invoke(SlotEnum.LeftPlayer.ToString() + DungeonGameAbilityOutlineTopics.OutlineVisibility, true);
        EventManager.Invoke(SlotEnum.MidPlayer.ToString() + DungeonGameAbilityOutlineTopics.OutlineVisibility, true);
        EventManager.Invoke(SlotEnum.RightPlayer.ToString() + DungeonGameAbilityOutlineTopics.OutlineVisibility, true);

        // Restores the base defense that ice markers lowered in the previous room. Array.Find
        // returns null when EquipmentBuffs has no Defense entry, and .Value then throws.
        baseDefenseInThisRun = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName.Equals(BuffEquipmentCard.Defense)).Value;

        // Sets defense to the base and refills energy and mana before the player can act.
        yield return CheckPrePlayerNewLevelEffects();

        EventManager.Invoke(Topic.EnableUiInteractions);
    }

    /// <summary>
    /// Rolls the loot earned in this run, saves it, plays the loot sequence and leaves the scene.
    /// For each rarity after the first RarityCard value it draws as many random cards as that
    /// rarity's chest quantity, from the dungeon's loot table for the same rarity.
    /// </summary>
    IEnumerator LootPhaseCo() {
        DungeonLootTable[] dungeonLootTables = EventManager.Invoke<DungeonLootTable[], DungeonName>(AssetsKeeperTopics.LootTableRequest, dungeonGameData.DungeonInstanceData.currentDungeon);
        List<GameObject> cardsToShow = new List<GameObject>();
        // Cleared before the sequence starts so an earlier EndLootSequence cannot end the wait
        // below early.
        endSequence = false;
        RarityCard[] rarities = UtilitiesGen.GetEnumValues<RarityCard>();
        // Starts at 1, so the first RarityCard value never drops loot.
        for (int i = 1; i < rarities.Length; i++) {

            // ChestsData and the loot tables are searched by rarity; a rarity missing from either
            // makes Array.Find return null and the member access throw.
            int numberOfDrop = Array.Find(dungeonGameData.ChestsData, x => x.chestType.Equals(rarities[i])).quantity;
            DungeonLootTable tempLootTable = Array.Find(dungeonLootTables, x => x.chestRarity.Equals(rarities[i]));

            // Rarities with no chests or an empty card pool add nothing.
            if (numberOfDrop > 0 && tempLootTable.possibleCards.Length > 0) {

                for (int j = 0; j < numberOfDrop; j++) {
                    // Integer Random.Range excludes its maximum, so the index runs 0 to Length -
                    // 1; the same card can be drawn more than once.
                    int index = UnityEngine.Random.Range(0, tempLootTable.possibleCards.Length);
                    GameObject cardPrefab = EventManager.Invoke<GameObject, EquipmentCardEnum, DungeonName>(Topic.EquipmentCardPrefabRequest, tempLootTable.possibleCards[index], dungeonGameData.DungeonInstanceData.currentDungeon);
                    cardsToShow.Add(cardPrefab);
                    // Each drop is added to the owned equipment as UtilitiesGen.DeepClone of the
                    // prefab's instanceData; the economy is saved below once every rarity is
                    // processed.
                    playerEconomy.EquipmentCardOwned.Add(UtilitiesGen.DeepClone(cardPrefab.GetComponent<EquipmentCard>().instanceData));

                }


            }


        }

        EventManager.Invoke(ParticleVisibilityTopics.StopParticle + ParticleName.DungeonGame.ToString());
        // Saved before the loot sequence plays, so the drops are stored even if the sequence is
        // left early.
        EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerEconomy);
        // Hands the drawn prefabs to the loot sequence in the order drawn, grouped by rarity in
        // RarityCard order.
        EventManager.Invoke<GameObject[]>(LootTopics.StartLootSequence, cardsToShow.ToArray());
        // Resumes only after the EndLootSequence listener sets endSequence.
        yield return new WaitUntil(() => endSequence);

        // Shown only after a first completion of this dungeon, as decided when the boss fell.
        if (showDungeonAndEroicCardPanel) {
            yield return EventManager.Invoke<Coroutine>(DungeonEliteCardUnlock_Topics.ShowPanel);
        }
        EventManager.Invoke<Coroutine>(SoundManagerTopics.FadeOutMusicRequest);

        // Waits for the music fade plus 0.1 s before fading to black, then one more second before
        // loading.
        yield return new WaitForSeconds(ConstantValues.FADE_OUT_SWITCH_SCENE + 0.1f);

        EventManager.Invoke(SwitchSceneSmoothTopics.BlackPanelSmoothSwitchScene, Visibility.On);

        yield return new WaitForSeconds(1f);

        // On iPhone the ToInn scene is loaded; on every other platform the Inn scene is loaded
        // directly.
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            UtilitiesGen.LoadScene(SceneName.ToInn, LoadSceneMode.Single);
        } else {
            UtilitiesGen.LoadScene(SceneName.Inn, LoadSceneMode.Single);
        }


    }


    /// <summary>
    /// Unity runs this IEnumerator Start as a coroutine. It fetches the three data references and
    /// stops with an error if any is missing, plays the intro slides on the first visit, then
    /// starts a new dungeon at its first room.
    /// </summary>
    IEnumerator Start() {
        // Fades the black scene-switch panel away as the scene opens.
        EventManager.Invoke(SwitchSceneSmoothTopics.BlackPanelSmoothSwitchScene, Visibility.Off);
        playerStats = EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest);
        if (playerStats == null) {
            Debug.LogError("Player Stats cannot be retrieved\n");
            yield break;
        }
        playerEconomy = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest);
        if (playerEconomy == null) {
            Debug.LogError("Player Economy cannot be retrieved\n");
            yield break;
        }

        // Fetched last; the intro check below reads its NotFirstTime flag.
        dungeonGameData = EventManager.Invoke<DungeonGameData>(Topic.DungeonGameDataReferenceRequest);
        if (dungeonGameData == null) {
            Debug.LogError("DungeonGameData cannot be retrieved\n");
            yield break;
        }
        // The flag is set before the slides start, and the dungeon particles are stopped for the
        // length of the slides and restarted afterwards.
        if (!dungeonGameData.NotFirstTime) {
            EventManager.Invoke(ParticleVisibilityTopics.StopParticle + ParticleName.DungeonGame.ToString());
            dungeonGameData.NotFirstTime = true;
            yield return EventManager.Invoke<Coroutine>(LoopSlidesOneShot_Topics.PlaySlidesLoopRequest + CandidateScene.DungeonGame.ToString());
            EventManager.Invoke(ParticleVisibilityTopics.PlayParticle + ParticleName.DungeonGame.ToString());
        }
        // Reached only when all three references were found.
        LoadNewDungeonNewPosition();

    }

    /// <summary>
    /// Starts a fresh run at column 0, row 0. The generation request comes before InitializeNewGame
    /// because the monster build looks up the node at those coordinates.
    /// </summary>
    void LoadNewDungeonNewPosition() {
        dungeonGameData.DungeonInstanceData.playerColumnPosition = 0;
        dungeonGameData.DungeonInstanceData.playerRowPosition = 0;

        EventManager.Invoke(DungeonGameTopics.DungeonGenerationRequest);

        InitializeNewGame();

    }

    /// <summary>
    /// Resets all run state: player markers, base defense, chest counts and chest widgets. It then
    /// builds the deck and the first room's monsters before the dealing coroutine starts.
    /// </summary>
    void InitializeNewGame() {
        // Player markers live in dungeonGameData, while each enemy's markers live on its own
        // instance data.
        dungeonGameData.CurrentPoisonMarkerValue = 0;
        dungeonGameData.CurrentFireMarkerValue = 0;
        dungeonGameData.CurrentInvulnerabilityMarkerValue = 0;
        dungeonGameData.CurrentIceMarkerValue = 0;

        baseDefenseInThisRun = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName.Equals(BuffEquipmentCard.Defense)).Value;

        // One entry per chest rarity, all at zero; LootPhaseCo finds them by chestType, so their
        // order here does not matter.
        dungeonGameData.ChestsData = new ChestDungeonGameData[] { new ChestDungeonGameData() { chestType = RarityCard.Common, quantity = 0 }, new ChestDungeonGameData() { chestType = RarityCard.Rare, quantity = 0 }, new ChestDungeonGameData() { chestType = RarityCard.Epic, quantity = 0 }, new ChestDungeonGameData() { chestType = RarityCard.Legendary, quantity = 0 } };

        // Each chest widget is addressed by its rarity name prefixed to the initialization topic.
        EventManager.Invoke(RarityCard.Common.ToString() + ChestTopics.Initialization);
        EventManager.Invoke(RarityCard.Rare.ToString() + ChestTopics.Initialization);
        EventManager.Invoke(RarityCard.Epic.ToString() + ChestTopics.Initialization);
        EventManager.Invoke(RarityCard.Legendary.ToString() + ChestTopics.Initialization);

        // Both builds must finish before InitializationCo, which deals from PlayerDeck and
        // LevelMonsters.
        CreatePlayerDeckDungeonVersion();
        CreateLevelMonstersDungeonVersion();

        StartCoroutine(InitializationCo());

    }

    /// <summary>
    /// Builds PlayerDeck from the owned ability cards, adding each card once per equipped copy,
    /// attaching its logic effects and shuffling the result. Example: card A equipped twice and
    /// card B once give A, A, B before the shuffle, with both A entries built from the same
    /// AbilityCardInstanceData object.
    /// </summary>
    void CreatePlayerDeckDungeonVersion() {
        PlayerAbilities tempPA = EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest);
        if (tempPA == null) {
            UnityEngine.Debug.LogError("Issues retrieving player abilities data\n");
            return;
        }
        // Built in a local list so an empty result can leave the current deck untouched.
        List<AbilityCardInstanceData> playerDeck = new List<AbilityCardInstanceData>();
        for (int i = 0; i < tempPA.AbilityCardOwned.Count; i++) {
            for (int j = 0; j < tempPA.AbilityCardOwned[i].EquippedQuantity; j++) {
                playerDeck.Add(tempPA.AbilityCardOwned[i]);
            }
        }

        // With an empty deck the previous PlayerDeck is left untouched. CallingPlayerCardsInitCo
        // then indexes [0..2], so at least three cards are needed.
        if (playerDeck.Count == 0) {
            Debug.LogError("Player Deck is null or has no cards\n");
            return;
        }

        // Cleared only after the new deck is known to be non-empty.
        dungeonGameData.PlayerDeck.Clear();
        dungeonGameData.PlayerDeck.TrimExcess();
        foreach (var card in playerDeck) {
            PlayerAbilityDungeonData newData = new PlayerAbilityDungeonData() {
                abilityCardInstanceData = card,
                abilityName = UtilitiesGen.EnumConverter(card.AbilityCardEnum, PossibleAbilities.Allucination),
            };
            // The card's logic effects are fetched by ability name; the turn coroutines later read
            // logicEffectClass directly.
            newData.logicEffectClass = EventManager.Invoke<LogicEffectClass, PossibleAbilities>(Topic.CardEffectsLogicRequest, newData.abilityName);
            // TranslateEffectsInActions only creates ModifyPrimaryStat iterators and runs none of
            // them, so no stat changes here; an empty section gives null.
            newData.botEffectActions = TranslateEffectsInActions(newData.logicEffectClass.botEffectsLogic, effectReceiver);
            newData.topEffectActions = TranslateEffectsInActions(newData.logicEffectClass.topEffectsLogic, effectReceiver);
            dungeonGameData.PlayerDeck.Add(newData);
        }

        // Shuffled once per run; the resulting order decides which three cards are dealt first.
        dungeonGameData.PlayerDeck = UtilitiesGen.Shuffle(dungeonGameData.PlayerDeck);

    }
    /// <summary>
    /// Rebuilds LevelMonsters from the node at the player's position, in left, mid, right order.
    /// Monsters whose name converts to MonsterCardEnum get their ability cards from the monster
    /// ability list and a five-step cast pattern; other enemies get one ability named after the
    /// enemy itself and no pattern.
    /// </summary>
    void CreateLevelMonstersDungeonVersion() {
        LevelNode currentNode = dungeonGameData.DungeonInstanceData.nodes.Find(x => x.nodeCoordinates.nodeRowPosition == dungeonGameData.DungeonInstanceData.playerRowPosition && x.nodeCoordinates.nodeColumnPosition == dungeonGameData.DungeonInstanceData.playerColumnPosition);
        if (currentNode == null) {
            UnityEngine.Debug.LogError("There is no node at player current position\n");
            return;
        }
        // The argument order of FillList fixes LevelMonsters index 0 as left, 1 as mid and 2 as
        // right.
        List<PossibleEnemiesInstanceData> enemyList = UtilitiesGen.FillList(currentNode.leftEnemy, currentNode.midEnemy, currentNode.rightEnemy);
        if (enemyList == null) {
            UnityEngine.Debug.LogError("There are no enemies at player current position\n");
            return;
        }
        // Cleared only after both lookups succeed; the early returns above leave the previous
        // room's monsters in place.
        dungeonGameData.LevelMonsters.Clear();
        dungeonGameData.LevelMonsters.TrimExcess();
        foreach (var monster in enemyList) {
            MonsterDungeonData monsterData = new MonsterDungeonData() {
                enemyName = monster.enemyName,
                possibleEnemiesInstanceData = UtilitiesGen.DeepClone(monster),
                abilities = new List<AbilityDungeonDataBaseClass>()
            };
            // A name that converts to MonsterCardEnum marks a monster with ability cards and a
            // cast pattern.
            if (UtilitiesGen.EnumConversionIsPossible(monsterData.enemyName, MonsterCardEnum.Bats)) {
                MonsterCardEnum converted = UtilitiesGen.EnumConverter(monsterData.enemyName, MonsterCardEnum.Bats);

                List<MonsterAbilityCardPrefab> abilitiesCopy = EventManager.Invoke<List<MonsterAbilityCardPrefab>, MonsterCardEnum, DungeonName>(Topic.MonsterAbilityListRequest, converted, dungeonGameData.DungeonInstanceData.currentDungeon);
                foreach (var ability in abilitiesCopy) {

                    MonsterAbilityDungeonData newAbilityInstance = new MonsterAbilityDungeonData();
                    if (!UtilitiesGen.EnumConversionIsPossible(ability.monsterAbilityCardEnum, PossibleAbilities.Allucination)) {
                        UnityEngine.Debug.LogError("Issue with an enum conversion on Creating Level Monster Dungeon version of this monster " + monsterData.enemyName);
                        // Returning here stops the whole build: monsters already added stay, and
                        // this monster and any after it are not added.
                        return;
                    }
                    // Holds the prefab for now; TakeAEnemyCard replaces it with an instance placed
                    // under the enemy card.
                    newAbilityInstance.cardInstance = ability.prefabReference;

                    newAbilityInstance.abilityName = UtilitiesGen.EnumConverter(ability.monsterAbilityCardEnum, PossibleAbilities.Allucination);
                    newAbilityInstance.logicEffectClass = ability.logicEffectClass;

                    // As with player cards, the iterators are only created here, not run.
                    newAbilityInstance.topEffectActions = TranslateEffectsInActions(newAbilityInstance.logicEffectClass.topEffectsLogic, effectReceiver);
                    newAbilityInstance.botEffectActions = TranslateEffectsInActions(newAbilityInstance.logicEffectClass.botEffectsLogic, effectReceiver);
                    monsterData.abilities.Add(newAbilityInstance);
                }
                // Chosen once per room, so the monster repeats the same five casts in a loop.
                monsterData.pattern = GetPseudoRandomPattern(monsterData.abilities);
            }
            else {
                // Other enemies act through a single ability looked up by the enemy's own name,
                // the way player cards are looked up.
                AbilityDungeonDataBaseClass newAbilityInstance = new AbilityDungeonDataBaseClass();
                if (!UtilitiesGen.EnumConversionIsPossible(monsterData.enemyName, PossibleAbilities.Allucination)) {
                    UnityEngine.Debug.LogError("Issue with an enum conversion on Creating Level Monster Dungeon version of this monster " + monsterData.enemyName);
                    return;
                }
                newAbilityInstance.abilityName = UtilitiesGen.EnumConverter(monsterData.enemyName, PossibleAbilities.Allucination);
                newAbilityInstance.logicEffectClass = EventManager.Invoke<LogicEffectClass, PossibleAbilities>(Topic.CardEffectsLogicRequest, newAbilityInstance.abilityName);

                newAbilityInstance.topEffectActions = TranslateEffectsInActions(newAbilityInstance.logicEffectClass.topEffectsLogic, effectReceiver);
                newAbilityInstance.botEffectActions = TranslateEffectsInActions(newAbilityInstance.logicEffectClass.botEffectsLogic, effectReceiver);
                monsterData.abilities.Add(newAbilityInstance);

                // EnemyTurnCo skips enemies whose name does not convert to MonsterCardEnum, so
                // this pattern is never read there.
                monsterData.pattern = null;
            }
            dungeonGameData.LevelMonsters.Add(monsterData);
        }
    }

    /// <summary>
    /// Picks five abilities at random with repeats. If all five are the same entry and there is
    /// more than one ability, one random position is replaced by an ability with a different name.
    /// Example: abilities A and B draw A, A, A, A, A; the other-name list is [B], and one of the
    /// five positions becomes B. An empty list makes the first index throw, since Random.Range(0,
    /// 0) returns 0.
    /// </summary>
    MonsterAbilityDungeonData[] GetPseudoRandomPattern(List<AbilityDungeonDataBaseClass> _abilities) {
        MonsterAbilityDungeonData[] _pattern = new MonsterAbilityDungeonData[5];
        for (int i = 0; i < _pattern.Length; i++) {
            // The as cast gives null for entries that are not MonsterAbilityDungeonData.
            _pattern[i] = (_abilities[UnityEngine.Random.Range(0, _abilities.Count)] as MonsterAbilityDungeonData);
        }
        // Compares references, so distinct entries with equal names do not count as the same here.
        bool hasAllEqualAbilities = (_pattern[0] == _pattern[1] && _pattern[1] == _pattern[2] && _pattern[2] == _pattern[3] && _pattern[3] == _pattern[4]);
        if (hasAllEqualAbilities && _abilities.Count > 1) {
            List<AbilityDungeonDataBaseClass> tempAbilities = new List<AbilityDungeonDataBaseClass>();
            for (int i = 0; i < _abilities.Count; i++) {
                // Excludes by ability name, so every entry sharing the repeated ability's name is
                // left out.
                if (_abilities[i].abilityName.ToString().Equals(_pattern[0].abilityName.ToString())) {
                    continue;
                }
                tempAbilities.Add(_abilities[i]);
            }
            // Only one of the five positions changes.
            _pattern[UnityEngine.Random.Range(0, _pattern.Length)] = tempAbilities[UnityEngine.Random.Range(0, tempAbilities.Count)] as MonsterAbilityDungeonData;
        }
        return _pattern;
    }

    /// <summary>
    /// Disables input, waits 1.5 s, then deals enemy and player cards in overlap: the enemy deal is
    /// started without waiting, and only the player deal is awaited before input returns.
    /// </summary>
    IEnumerator InitializationCo() {
        EventManager.Invoke(Topic.DisableUiInteractions);
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(CallingEnemiesNewLevelCO());
        yield return StartCoroutine(CallingPlayerCardsInitCo());
        EventManager.Invoke(Topic.EnableUiInteractions);

    }

    /// <summary>
    /// Deals deck entries 0 and 1 into the left and mid player slots, then entry 2 into the right
    /// slot through TakeAPlayerCard. The deck must hold at least three cards.
    /// </summary>
    IEnumerator CallingPlayerCardsInitCo() {
        // Restarts the deal count, so deal sounds stay silent until more than six cards have been
        // dealt after this point.
        cardIndex = 0;

        // j also offsets HotSpots.LeftPlayer, so the HotSpots value right after LeftPlayer must be
        // the mid player slot.
        for (int j = 0; j < 2; j++) {
            // Deck entry j becomes table card j.
            PlayerAbilityDungeonData currentCardData = dungeonGameData.PlayerDeck[j];

            GameObject tempPrefab = EventManager.Invoke<GameObject, AbilityCardEnum>(CharacterTypeEnum.Player.ToString() + DeckTopics.CardInstanceRequest, currentCardData.abilityCardInstanceData.AbilityCardEnum);
            // Appended in deal order, keeping the table index equal to the deck index.
            playerOnTableCards.Add(tempPrefab);

            // Yields a few milliseconds before reading the card's components.
            yield return new WaitForSeconds(0.005f);
            PlayerAbilityCard temporaryAbilityCard = tempPrefab.GetComponent<PlayerAbilityCard>();

            // Rewrites the text of top effects that have a matching damage buff so it shows the
            // buffed numbers in green. Example: a FireAOE effect with values [3, 5] and a Fire
            // buff of 2 reads "5-7".
            List<AbilityAndTrapClass.LogicAndGraphicAbilityTrap> tempGraphicEffects = temporaryAbilityCard.effectsData.top;
            for (int i = 0; i < tempGraphicEffects.Count; i++) {
                string effectName = tempGraphicEffects[i].logic.effect.ToString();
                // Removes the AOE suffix so an AOE effect uses the same buff as its single-target
                // form.
                if (effectName.Contains("AOE")) {
                    effectName = effectName.Replace("AOE", string.Empty);
                }
                // The effect name must convert to a BuffEquipmentCard; StatIsValid then rejects a
                // missing, zero or non-damage buff.
                SecondaryStat tempBuff = Array.Find(EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentBuffs, stat => stat.statName.Equals(UtilitiesGen.EnumConverterVariant<BuffEquipmentCard>(effectName)));
                if (StatIsValid(tempBuff)) {
                    tempGraphicEffects[i].graphic.text.text = (tempGraphicEffects[i].logic.values[0] + tempBuff.Value).ToString();
                    if (tempGraphicEffects[i].logic.values.Count > 1) {
                        tempGraphicEffects[i].graphic.text.text += "-" + (tempGraphicEffects[i].logic.values[1] + tempBuff.Value).ToString();
                    }

                    tempGraphicEffects[i].graphic.text.color = Color.green;
                }

            }
            // Plays Card or CardDown with equal odds.
            if (cardIndex > 6) {
                string soundName = "Card";
                if (UnityEngine.Random.Range(0, 2) == 0) {
                    soundName = soundName + "Down";
                }
                EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, UtilitiesGen.EnumConverterVariant<AudioClipName>(soundName));
            }
            // Started without waiting; DelayPlayerCardInitialization waits the same deploy time
            // before filling the slot.
            EventManager.Invoke<Coroutine, GameObject, HotSpots, HotSpots, float>(EffectTopics.DeployCardRequest, tempPrefab, HotSpots.PlayerDeck, HotSpots.LeftPlayer + j, ConstantValues.DEPLOYCARDSPEED);

            // Also not awaited, so the left and mid slot setups run alongside the rest of the
            // deal.
            StartCoroutine(DelayPlayerCardInitialization(j));

        }

        // Deals deck entry 2 to the right slot. After that, the slot-to-deck-index mapping is
        // table position 0, 1, 2 to PlayerDeck 0, 1, 2.
        yield return StartCoroutine(TakeAPlayerCard(HotSpots.RightPlayer, 2));

    }


    /// <summary>
    /// Runs one full turn around the player's action: input off and panels closed, the action, burn
    /// and poison on the player, a death check, then, if any enemy lives, enemy shield drift, the
    /// enemy turn, enemy marker ticks and deaths, another death check and the player's turn-start
    /// regeneration. If no enemy lives after either phase, a boss room completes the dungeon and
    /// starts the loot phase, and any other room awards a chest and shows the exit.
    /// </summary>
    IEnumerator GameTurnCo(IEnumerator _playerTurnCO) {

        // Escape stays closed until CheckPostEnemyTurnEffects opens it at the end of the enemy
        // sequence.
        canClickEscapeKey = false;

        EventManager.Invoke(Topic.DisableUiInteractions);

        // Closes any open chest or options scroll and the player panel before the action plays.
        EventManager.Invoke(ParchmentType.Chests + ScrollTopics.Close.ToString());
        EventManager.Invoke(ParchmentType.Options + ScrollTopics.Close.ToString());
        EventManager.Invoke(DungeonGameTopics.ClosePlayerPanelRequest);

        // Equipment damage bonuses apply to effects resolved while this is Player.
        attacker = CharacterEnum.Player;
        // Runs the player's chosen action, including the card dissolve and the redeal.
        yield return StartCoroutine(_playerTurnCO);
        // Burn and poison hit the player after the player's own action, so a player can die on
        // their own turn.
        yield return CheckPostPlayerTurnEffects();
        attacker = CharacterEnum.None;
        // Every player life change in this class goes through ReturnModifiedSensibleValue with a
        // minimum of 0, so an exact 0 check finds every death.
        if (playerStats.CurrentLife == 0) {
            Debug.Log("Morto\n");
            EventManager.Invoke(GameoverTopics.Loss);
            EventManager.Invoke<AchievementName>(AchievementTopics.SetAchievement, AchievementName.DeathBronze);
            yield break;
        }
        // Reads the isDead flags, which ReturnDeadEnemies has just set for enemies killed by the
        // player's action.
        if (IsAtLeastOneEnemyAlive()) {

            yield return CheckPreEnemyTurnEffects();
            yield return EnemyTurnCo();
            yield return CheckPostEnemyTurnEffects();
            // Checked again because fire and poison in CheckPostEnemyTurnEffects can kill the last
            // enemies.
            if (IsAtLeastOneEnemyAlive()) {
                attacker = CharacterEnum.None;
                if (playerStats.CurrentLife == 0) {
                    Debug.Log("Morto\n");
                    EventManager.Invoke(GameoverTopics.Loss);
                    EventManager.Invoke<AchievementName>(AchievementTopics.SetAchievement, AchievementName.DeathBronze);
                    yield break;
                }
                // Shows the three card outlines again before the next action.
                EventManager.Invoke(SlotEnum.LeftPlayer.ToString() + DungeonGameAbilityOutlineTopics.OutlineVisibility, true);
                EventManager.Invoke(SlotEnum.MidPlayer.ToString() + DungeonGameAbilityOutlineTopics.OutlineVisibility, true);
                EventManager.Invoke(SlotEnum.RightPlayer.ToString() + DungeonGameAbilityOutlineTopics.OutlineVisibility, true);
                yield return CheckPrePlayerTurnEffects();
                EventManager.Invoke(Topic.EnableUiInteractions);
            }
            else {
                // The enemy turn can kill the player and the last enemy in the same turn; the loss
                // is handled before any room reward.
                if (playerStats.CurrentLife == 0) {
                    Debug.Log("Morto\n");
                    EventManager.Invoke(GameoverTopics.Loss);
                    EventManager.Invoke<AchievementName>(AchievementTopics.SetAchievement, AchievementName.DeathBronze);
                    yield break;
                }
                LevelNode currentNode = dungeonGameData.DungeonInstanceData.nodes.Find(x => x.nodeCoordinates.nodeColumnPosition == dungeonGameData.DungeonInstanceData.playerColumnPosition && x.nodeCoordinates.nodeRowPosition == dungeonGameData.DungeonInstanceData.playerRowPosition);
                if (currentNode.nodeType == NodeType.BossRoom) {
                    if (debugMode) {
                        Debug.Log("Victory\n");
                    }

                    // Count of normal dungeons. DungeonName values below it index the normal
                    // statistics; higher values index the secret ones after subtracting the count.
                    // Example: with 5 normal dungeons, currentDungeon 6 is secret dungeon index 1.
                    int numberOfCommonDungeons = EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest).Length;
                    if ((int)dungeonGameData.DungeonInstanceData.currentDungeon < numberOfCommonDungeons) {
                        DungeonStatistic tempDungeonStatistic = EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, (int)dungeonGameData.DungeonInstanceData.currentDungeon);
                        // A first completion adds a Legendary chest and a repeat completion an
                        // Epic chest; the test is an exact Equals(100).
                        EventManager.Invoke((tempDungeonStatistic.CompletionPercent.Equals(100) ? RarityCard.Epic : RarityCard.Legendary) + ChestTopics.Increase.ToString());
                        // Decided before CompletionPercent is set to 100 on the next line.
                        showDungeonAndEroicCardPanel = !(tempDungeonStatistic.CompletionPercent.Equals(100));
                        tempDungeonStatistic.CompletionPercent = 100;
                        // Unlocks the next normal dungeon unless this is the last one in the list.
                        if ((int)dungeonGameData.DungeonInstanceData.currentDungeon != EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest).Length - 1) {
                            EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, (int)dungeonGameData.DungeonInstanceData.currentDungeon + 1).Unlocked = true;
                        }

                    }
                    else {
                        // Secret dungeon statistics are indexed after the normal count is
                        // subtracted.
                        SecretDungeonStatistic tempDungeonStatistic = EventManager.Invoke<SecretDungeonStatistic, int>(Topic.GetSecretDungeonStatisticRequest, (int)dungeonGameData.DungeonInstanceData.currentDungeon - numberOfCommonDungeons);
                        EventManager.Invoke((tempDungeonStatistic.CompletionPercent.Equals(100) ? RarityCard.Epic : RarityCard.Legendary) + ChestTopics.Increase.ToString());
                        showDungeonAndEroicCardPanel = !(tempDungeonStatistic.CompletionPercent.Equals(100));
                        tempDungeonStatistic.CompletionPercent = 100;
                        // The last secret dungeon unlocks nothing further.
                        if ((int)dungeonGameData.DungeonInstanceData.currentDungeon - numberOfCommonDungeons != EventManager.Invoke<SecretDungeonStatistic[]>(Topic.GetAllSecretDungeonsStatisticRequest).Length - 1) {
                            EventManager.Invoke<SecretDungeonStatistic, int>(Topic.GetSecretDungeonStatisticRequest, (int)dungeonGameData.DungeonInstanceData.currentDungeon + 1 - numberOfCommonDungeons).Unlocked = true;
                        }
                    }

                    // Experience is consolidated and the boss slides are waited on before the loot
                    // phase starts.
                    yield return EventManager.Invoke<Coroutine>(PlayerExperienceTopics.ConsolidateExp);
                    EventManager.Invoke(ParticleVisibilityTopics.StopParticle + ParticleName.DungeonGame.ToString());
                    yield return EventManager.Invoke<Coroutine>(BossSlidesEnum.StartBossSlides);

                    // Started and not awaited; LootPhaseCo ends by loading a new scene, and input
                    // is not re-enabled on this path.
                    StartCoroutine(LootPhaseCo());

                }
                else {
                    // The chest rarity comes from the reward calculation for the one-based room
                    // number.
                    RarityCard chestDropped = EventManager.Invoke<RarityCard, int>(DungeonToolTopics.CalculateReward, dungeonGameData.DungeonInstanceData.playerColumnPosition + 1);
                    EventManager.Invoke(chestDropped.ToString() + ChestTopics.Increase);

                    // StartingNewLevelCo later closes this scroll and hides the exit again.
                    EventManager.Invoke(ParchmentType.Chests.ToString() + ScrollTopics.Open);
                    yield return EventManager.Invoke<Coroutine, Visibility>(LevelExitTopics.Visibility, Visibility.On);
                    EventManager.Invoke(Topic.EnableUiInteractions);
                }

            }
        }
        else {
            // Reached when no enemy is alive after the player's action.
            if (playerStats.CurrentLife == 0) {
                Debug.Log("Morto\n");
                EventManager.Invoke(GameoverTopics.Loss);
                EventManager.Invoke<AchievementName>(AchievementTopics.SetAchievement, AchievementName.DeathBronze);
                yield break;
            }

            LevelNode currentNode = dungeonGameData.DungeonInstanceData.nodes.Find(x => x.nodeCoordinates.nodeColumnPosition == dungeonGameData.DungeonInstanceData.playerColumnPosition && x.nodeCoordinates.nodeRowPosition == dungeonGameData.DungeonInstanceData.playerRowPosition);
            if (currentNode.nodeType == NodeType.BossRoom) {
                if (debugMode) {
                    Debug.Log("Victory\n");
                }

                int numberOfCommonDungeons = EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest).Length;
                if ((int)dungeonGameData.DungeonInstanceData.currentDungeon < numberOfCommonDungeons) {
                    DungeonStatistic tempDungeonStatistic = EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, (int)dungeonGameData.DungeonInstanceData.currentDungeon);
                    EventManager.Invoke((tempDungeonStatistic.CompletionPercent.Equals(100) ? RarityCard.Epic : RarityCard.Legendary) + ChestTopics.Increase.ToString());
                    showDungeonAndEroicCardPanel = !(tempDungeonStatistic.CompletionPercent.Equals(100));
                    tempDungeonStatistic.CompletionPercent = 100;
                    if ((int)dungeonGameData.DungeonInstanceData.currentDungeon != EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest).Length - 1) {
                        // Awards the achievement whose numeric value equals the current
                        // DungeonName value, here only when this is not the last normal dungeon.
                        EventManager.Invoke<AchievementName>(AchievementTopics.SetAchievement, (AchievementName)dungeonGameData.DungeonInstanceData.currentDungeon);
                        EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, (int)dungeonGameData.DungeonInstanceData.currentDungeon + 1).Unlocked = true;
                    }

                }
                else {
                    SecretDungeonStatistic tempDungeonStatistic = EventManager.Invoke<SecretDungeonStatistic, int>(Topic.GetSecretDungeonStatisticRequest, (int)dungeonGameData.DungeonInstanceData.currentDungeon - numberOfCommonDungeons);
                    EventManager.Invoke((tempDungeonStatistic.CompletionPercent.Equals(100) ? RarityCard.Epic : RarityCard.Legendary) + ChestTopics.Increase.ToString());
                    showDungeonAndEroicCardPanel = !(tempDungeonStatistic.CompletionPercent.Equals(100));
                    tempDungeonStatistic.CompletionPercent = 100;
                    if ((int)dungeonGameData.DungeonInstanceData.currentDungeon - numberOfCommonDungeons != EventManager.Invoke<SecretDungeonStatistic[]>(Topic.GetAllSecretDungeonsStatisticRequest).Length - 1) {
                        EventManager.Invoke<SecretDungeonStatistic, int>(Topic.GetSecretDungeonStatisticRequest, (int)dungeonGameData.DungeonInstanceData.currentDungeon + 1 - numberOfCommonDungeons).Unlocked = true;
                    }
                }

                yield return EventManager.Invoke<Coroutine>(PlayerExperienceTopics.ConsolidateExp);
                EventManager.Invoke(ParticleVisibilityTopics.StopParticle + ParticleName.DungeonGame.ToString());
                yield return EventManager.Invoke<Coroutine>(BossSlidesEnum.StartBossSlides);

                StartCoroutine(LootPhaseCo());

            }
            else {
                RarityCard chestDropped = EventManager.Invoke<RarityCard, int>(DungeonToolTopics.CalculateReward, dungeonGameData.DungeonInstanceData.playerColumnPosition + 1);
                EventManager.Invoke(chestDropped.ToString() + ChestTopics.Increase);

                EventManager.Invoke(ParchmentType.Chests.ToString() + ScrollTopics.Open);
                yield return EventManager.Invoke<Coroutine, Visibility>(LevelExitTopics.Visibility, Visibility.On);

                EventManager.Invoke(Topic.EnableUiInteractions);
            }
        }

    }

    /// <summary>
    /// Turn-start regeneration: the shield moves one point toward baseDefenseInThisRun, energy
    /// gains 2 up to MaxEnergy, and mana gains 1 when below MaxMana. Example: defense 3 with base 5
    /// becomes 4; energy 9 with MaxEnergy 10 becomes 11 and is clamped to 10.
    /// </summary>
    IEnumerator CheckPrePlayerTurnEffects() {
        effectReceiver = CharacterEnum.Player;

        if (playerStats.CurrentDefense < baseDefenseInThisRun) {
            // While the player holds an ice marker the shield still moves, but the regeneration
            // sound and animation are skipped.
            if (dungeonGameData.CurrentIceMarkerValue == 0) {
                EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.ShieldRegen);
                // The shield shows regeneration and returns to normal 0.9 s later.
                EventManager.Invoke<ShieldState>(CharacterEnum.Player.ToString() + PrimaryStat.Shield + ShieldTopics.ArmorStateChanged, ShieldState.Regeneration);
                UtilitiesGen.CallMethod(0.9f, () => {
                    EventManager.Invoke<ShieldState>(CharacterEnum.Player.ToString() + PrimaryStat.Shield + ShieldTopics.ArmorStateChanged, ShieldState.Normal);
                });
            }
            // The pre-increment stores the new defense before it is sent to the shield widget.
            EventManager.Invoke<Coroutine, int>(CharacterEnum.Player.ToString() + PrimaryStat.Shield + PrimaryStatTopics.PrimaryStatNewValue, ++playerStats.CurrentDefense);
        }
        else if (playerStats.CurrentDefense > baseDefenseInThisRun) {
            if (dungeonGameData.CurrentIceMarkerValue == 0) {
                EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.ShieldRegen);
                EventManager.Invoke<ShieldState>(CharacterEnum.Player.ToString() + PrimaryStat.Shield + ShieldTopics.ArmorStateChanged, ShieldState.Regeneration);
                UtilitiesGen.CallMethod(0.9f, () => {
                    EventManager.Invoke<ShieldState>(CharacterEnum.Player.ToString() + PrimaryStat.Shield + ShieldTopics.ArmorStateChanged, ShieldState.Normal);
                });
            }
            // Defense above the base, such as from a discard bonus, decays by one point per turn.
            EventManager.Invoke<Coroutine, int>(CharacterEnum.Player.ToString() + PrimaryStat.Shield + PrimaryStatTopics.PrimaryStatNewValue, --playerStats.CurrentDefense);
        }
        if (playerStats.CurrentEnergy < playerEconomy.MaxEnergy) {
            playerStats.CurrentEnergy += 2;
            if (playerStats.CurrentEnergy > playerEconomy.MaxEnergy) {
                playerStats.CurrentEnergy = playerEconomy.MaxEnergy;
            }
            EventManager.Invoke<Coroutine, int>(CharacterEnum.Player.ToString() + PrimaryStat.Energy + PrimaryStatTopics.PrimaryStatNewValue, playerStats.CurrentEnergy);
        }

        // Mana rises by 1 only while below its maximum, so it needs no clamp.
        if (playerStats.CurrentMana < playerEconomy.MaxMana) {
            EventManager.Invoke<Coroutine, int>(CharacterEnum.Player.ToString() + PrimaryStat.Mana + PrimaryStatTopics.PrimaryStatNewValue, ++playerStats.CurrentMana);
        }
        // Gives the stat widgets time to animate before input returns.
        yield return new WaitForSeconds(ConstantValues.DISSOLVECARDTIME);
        effectReceiver = CharacterEnum.None;
    }

    /// <summary>
    /// New-room regeneration: defense is set straight to the base, energy gains 4 and mana gains 2,
    /// each clamped to its maximum, and the shield animation plays even with ice. Example: mana 7
    /// with MaxMana 8 becomes 9 and is clamped to 8.
    /// </summary>
    IEnumerator CheckPrePlayerNewLevelEffects() {
        effectReceiver = CharacterEnum.Player;

        playerStats.CurrentDefense = baseDefenseInThisRun;
        EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.ShieldRegen);
        EventManager.Invoke<ShieldState>(CharacterEnum.Player.ToString() + PrimaryStat.Shield + ShieldTopics.ArmorStateChanged, ShieldState.Regeneration);
        UtilitiesGen.CallMethod(0.9f, () => {
            EventManager.Invoke<ShieldState>(CharacterEnum.Player.ToString() + PrimaryStat.Shield + ShieldTopics.ArmorStateChanged, ShieldState.Normal);
        });
        EventManager.Invoke<Coroutine, int>(CharacterEnum.Player.ToString() + PrimaryStat.Shield + PrimaryStatTopics.PrimaryStatNewValue, playerStats.CurrentDefense);

        if (playerStats.CurrentEnergy < playerEconomy.MaxEnergy) {
            playerStats.CurrentEnergy += 4;
            if (playerStats.CurrentEnergy > playerEconomy.MaxEnergy) {
                playerStats.CurrentEnergy = playerEconomy.MaxEnergy;
            }
            EventManager.Invoke<Coroutine, int>(CharacterEnum.Player.ToString() + PrimaryStat.Energy + PrimaryStatTopics.PrimaryStatNewValue, playerStats.CurrentEnergy);
        }

        if (playerStats.CurrentMana < playerEconomy.MaxMana) {
            playerStats.CurrentMana += 2;
            if (playerStats.CurrentMana > playerEconomy.MaxMana) {
                playerStats.CurrentMana = playerEconomy.MaxMana;
            }
            EventManager.Invoke<Coroutine, int>(CharacterEnum.Player.ToString() + PrimaryStat.Mana + PrimaryStatTopics.PrimaryStatNewValue, playerStats.CurrentMana);
        }
        // 0.3 s shorter than the turn-start wait.
        yield return new WaitForSeconds(ConstantValues.DISSOLVECARDTIME - 0.3f);
        effectReceiver = CharacterEnum.None;
    }

    /// <summary>
    /// Applies the player's burn and poison after the player's action. Fire deals damage equal to
    /// its marker and then drops by one; poison deals its marker value and stays. Neither is
    /// reduced by defense. Example: life 10, fire 3, poison 2 give life 7 and fire 2, then life 5.
    /// </summary>
    IEnumerator CheckPostPlayerTurnEffects() {
        effectReceiver = CharacterEnum.Player;
        if (dungeonGameData.CurrentFireMarkerValue > 0) {
            EventManager.Invoke<DamageType>(DamageEffectTopics.PlayDamageEffect, DamageType.Burn);
            // The marker is negated into a life loss, clamped at 0.
            playerStats.CurrentLife = ReturnModifiedSensibleValue(-dungeonGameData.CurrentFireMarkerValue, playerEconomy.MaxLife, playerStats.CurrentLife);
            EventManager.Invoke<Coroutine, int>(CharacterEnum.Player.ToString() + PrimaryStat.Life + PrimaryStatTopics.PrimaryStatNewValue, playerStats.CurrentLife);
            // The pre-decrement sends the reduced fire marker to its widget.
            EventManager.Invoke<Coroutine, int>(CharacterEnum.Player.ToString() + PrimaryStat.FireMarker + PrimaryStatTopics.PrimaryStatNewValue, --dungeonGameData.CurrentFireMarkerValue);
        }
        if (dungeonGameData.CurrentPoisonMarkerValue > 0) {
            EventManager.Invoke<DamageType>(DamageEffectTopics.PlayDamageEffect, DamageType.Poison);
            playerStats.CurrentLife = ReturnModifiedSensibleValue(-dungeonGameData.CurrentPoisonMarkerValue, playerEconomy.MaxLife, playerStats.CurrentLife);
            EventManager.Invoke<Coroutine, int>(CharacterEnum.Player.ToString() + PrimaryStat.Life + PrimaryStatTopics.PrimaryStatNewValue, playerStats.CurrentLife);
        }
        yield return new WaitForSeconds(ConstantValues.DISSOLVECARDTIME);
        effectReceiver = CharacterEnum.None;
    }

    /// <summary>
    /// Moves each living enemy's defense one point toward its baseDefense. The regeneration sound
    /// and the wait happen once, and only when at least one enemy changed.
    /// </summary>
    IEnumerator CheckPreEnemyTurnEffects() {
        bool mustWait = false;
        for (int i = 0; i < dungeonGameData.LevelMonsters.Count; i++) {
            if (dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.isDead) {
                continue;
            }
            int tempBaseDefense = dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.baseDefense;
            if (dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentDefense != tempBaseDefense) {
                mustWait = true;

                if (dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentDefense < tempBaseDefense) {
                    dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentDefense++;
                }
                else if (dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentDefense > tempBaseDefense) {
                    dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentDefense--;
                }
                // Frozen enemies change defense without the regeneration animation.
                if (dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentIceMarker == 0) {
                    // LevelMonsters index i is addressed as CharacterEnum value i + 1.
                    EventManager.Invoke<ShieldState>(((CharacterEnum)(i + 1)).ToString() + PrimaryStat.Shield + ShieldTopics.ArmorStateChanged, ShieldState.Regeneration);
                    // A for loop shares one variable across iterations, so the delayed callback
                    // needs its own copy of the index.
                    int innerIndex = i;
                    UtilitiesGen.CallMethod(0.9f, () => {
                        EventManager.Invoke<ShieldState>(((CharacterEnum)(innerIndex + 1)).ToString() + PrimaryStat.Shield + ShieldTopics.ArmorStateChanged, ShieldState.Normal);
                    });
                }
                EventManager.Invoke<Coroutine, int>(((CharacterEnum)(i + 1)).ToString() + PrimaryStat.Shield + PrimaryStatTopics.PrimaryStatNewValue, dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentDefense);
            }
        }
        if (mustWait) {
            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.ShieldRegen);
            yield return new WaitForSeconds(ConstantValues.DISSOLVECARDTIME);
        }

    }

    /// <summary>
    /// Resolves enemy markers after the enemy turn, then kills enemies at zero health. Fire deals
    /// its marker value and drops by one, poison deals its marker value and stays, invulnerability
    /// drops by one, and health is floored at 0. Example: health 4, fire 3, poison 2 give health 1
    /// and fire 2, then health 0, so the enemy dies in the second pass and its expGiven counts.
    /// </summary>
    IEnumerator CheckPostEnemyTurnEffects() {
        int effectCounter = 0;
        for (int i = 0; i < dungeonGameData.LevelMonsters.Count; i++) {
            // Dead enemies keep their markers but take no ticks.
            if (dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.isDead) {
                continue;
            }
            if (dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentFireMarker > 0) {
                dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentHealth -= dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentFireMarker;
                dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentFireMarker--;
                if (dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentHealth < 0) {
                    dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentHealth = 0;
                }
                // Runs alongside this coroutine and updates the widgets after its own delay.
                StartCoroutine(EnemyPostEffectCo(i, "FireMarker"));
                // Fire and poison add 2 and invulnerability adds 1, but only whether the counter
                // is above 0 matters.
                effectCounter += 2;

            }
            if (dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentPoisonMarker > 0) {
                dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentHealth -= dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentPoisonMarker;
                if (dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentHealth < 0) {
                    dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentHealth = 0;
                }
                StartCoroutine(EnemyPostEffectCo(i, "PoisonMarker"));
                effectCounter += 2;

            }
            // Invulnerability ticks down without dealing damage.
            if (dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentInvulnerabilityMarker > 0) {
                dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentInvulnerabilityMarker--;
                EventManager.Invoke<Coroutine, int>(((CharacterEnum)(i + 1)).ToString() + PrimaryStat.InvulnerabilityMarker + PrimaryStatTopics.PrimaryStatNewValue, dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentInvulnerabilityMarker);

                effectCounter++;
            }
        }

        // One shared wait covers every marker animation started above.
        if (effectCounter > 0) {
            yield return new WaitForSeconds(ConstantValues.MARKEREFFECTTIME);
        }

        int totalExpGained = 0;
        for (int i = 0; i < dungeonGameData.LevelMonsters.Count; i++) {

            // Same test as ReturnDeadEnemies, so an enemy already flagged by the player's action
            // is not counted again.
            if (dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentHealth == 0 && !dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.isDead) {
                totalExpGained += dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.expGiven;
                StartCoroutine(EnemyDeathCO(i));
                dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.isDead = true;
                // effectCounter carries over from the marker pass, so the second wait also runs
                // when markers fired but nobody died.
                effectCounter++;
            }
        }
        if (totalExpGained > 0) {
            // Experience from every death this pass is granted as one total.
            EventManager.Invoke<Coroutine, int>(PlayerExperienceTopics.ExpIncreased, totalExpGained);
        }
        if (effectCounter > 0) {
            yield return new WaitForSeconds(ConstantValues.MARKEREFFECTTIME);
        }

        // Opened only here, after the whole enemy sequence.
        canClickEscapeKey = true;

    }

    /// <summary>
    /// Plays one marker tick on an enemy: the slot's post-effect, the marker's sound, the new
    /// health, and after 0.5 s the new marker value with a floating number equal to the negated
    /// marker. For fire the marker has already been lowered by one when this runs.
    /// </summary>
    IEnumerator EnemyPostEffectCo(int _enemyIndex, string _effectType) {
        // Converts the enemy's CharacterEnum value into its SlotEnum.
        SlotEnum slotInvolved = UtilitiesGen.EnumConverterVariant<SlotEnum>((CharacterEnum)(_enemyIndex + 1));
        EventManager.Invoke<string>(slotInvolved.ToString() + SlotTopics.PostEffectTrigger, _effectType);
        // Strips the six-letter Marker suffix, so FireMarker plays the Fire clip and PoisonMarker
        // the Poison clip.
        string effectName = _effectType.Remove(_effectType.Length - 6, 6);
        EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, UtilitiesGen.EnumConverterVariant<AudioClipName>(effectName));
        yield return new WaitForSeconds(ConstantValues.MARKEREFFECTTIME);

        // Sends the health already reduced by CheckPostEnemyTurnEffects.
        EventManager.Invoke<Coroutine, int>(((CharacterEnum)(_enemyIndex + 1)).ToString() + PrimaryStat.Life + PrimaryStatTopics.PrimaryStatNewValue, dungeonGameData.LevelMonsters[_enemyIndex].possibleEnemiesInstanceData.currentHealth);

        yield return new WaitForSeconds(0.5f);
        if (_effectType == "FireMarker") {
            // The topic uses the effect type string in place of a PrimaryStat name, so the string
            // must match that marker's PrimaryStat name.
            EventManager.Invoke<Coroutine, int>(((CharacterEnum)(_enemyIndex + 1)) + _effectType + PrimaryStatTopics.PrimaryStatNewValue, dungeonGameData.LevelMonsters[_enemyIndex].possibleEnemiesInstanceData.currentFireMarker);


            // The floating number appears over the hotspot named after the slot plus Life.
            Vector3 tempPosition = EventManager.Invoke<Vector3, HotSpots>(EffectTopics.HotspotPositionRequest, UtilitiesGen.EnumConverterVariant<HotSpots>(slotInvolved + "Life"));

            EventManager.Invoke(FloatingFeedbackTopics.SpawnFloatingFeedback, tempPosition, -dungeonGameData.LevelMonsters[_enemyIndex].possibleEnemiesInstanceData.currentFireMarker, 1.0f, (ConstantValues.DISSOLVECARDTIME * ConstantValues.FLOATINGTIME));
        }
        else if (_effectType == "PoisonMarker") {
            EventManager.Invoke<Coroutine, int>(((CharacterEnum)(_enemyIndex + 1)) + _effectType + PrimaryStatTopics.PrimaryStatNewValue, dungeonGameData.LevelMonsters[_enemyIndex].possibleEnemiesInstanceData.currentPoisonMarker);

            Vector3 tempPosition = EventManager.Invoke<Vector3, HotSpots>(EffectTopics.HotspotPositionRequest, UtilitiesGen.EnumConverterVariant<HotSpots>(slotInvolved + "Life"));

            EventManager.Invoke(FloatingFeedbackTopics.SpawnFloatingFeedback, tempPosition, -dungeonGameData.LevelMonsters[_enemyIndex].possibleEnemiesInstanceData.currentPoisonMarker, 1.0f, (ConstantValues.DISSOLVECARDTIME * ConstantValues.FLOATINGTIME));
        }
    }

    /// <summary>
    /// Resolves one dropped player card by its drop zone: the player's deck discards it for 2
    /// defense, the stats panel applies its bottom effects to the player, and an enemy zone plays
    /// the whole card against that enemy. Every zone then dissolves the card and deals a
    /// replacement.
    /// </summary>
    IEnumerator PlayerTurnCo(PlayerSlotEnum _playerSlotInvolved, PossibleDropZone _dropZoneInvolved) {

        switch (_dropZoneInvolved) {
            case PossibleDropZone.PlayerDeck:

                effectReceiver = CharacterEnum.Player;
                // Unclamped; the extra defense decays by one point per turn in
                // CheckPrePlayerTurnEffects.
                playerStats.CurrentDefense += 2;
                EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Fire);
                UtilitiesGen.CallMethod(0.4f, () => EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.ShieldBonus));
                // Awaits the shield effect before updating the shield widget.
                yield return EventManager.Invoke<Coroutine, GenerateEffect[]>(EffectTopics.PlayEffectRequest, new GenerateEffect[] { new GenerateEffect(PathName.SingleStraight, EffectBaseType.Defense, HotSpots.PlayerDeck, HotSpots.PlayerShield, EffectGeneralEnding.Bonus, 0.3f) });
                yield return EventManager.Invoke<Coroutine, int>(CharacterEnum.Player.ToString() + PrimaryStat.Shield + PrimaryStatTopics.PrimaryStatNewValue, playerStats.CurrentDefense);
                break;
            case PossibleDropZone.PlayerStatsPanel:
                effectReceiver = CharacterEnum.Player;
                yield return StartCoroutine(HandleActionOnPlayerStatsPanel(_playerSlotInvolved));
                break;
            case PossibleDropZone.LeftEnemy:
            case PossibleDropZone.MidEnemy:
            case PossibleDropZone.RightEnemy:

                // Enemy drop zones must convert by name to CharacterEnum.
                if (!UtilitiesGen.EnumConversionIsPossible(_dropZoneInvolved, CharacterEnum.None)) {
                    Debug.LogError("Issue converting by PossibleDropZone to Character Enum During Player Action\n");
                    yield break;
                }
                CharacterEnum enemy = UtilitiesGen.EnumConverter(_dropZoneInvolved, CharacterEnum.None);
                // Sets the target before HandleActionOnEnemy, which saves and restores it.
                effectReceiver = enemy;
                yield return StartCoroutine(HandleActionOnEnemy(_playerSlotInvolved));


                break;
        }
        // Cleared before the dissolve, so nothing after the action reads the finished target.
        effectReceiver = CharacterEnum.None;


        // Also moves the card to the discard pile and deals the next one.
        yield return StartCoroutine(HandleCardDissolve(_playerSlotInvolved));
    }

    /// <summary>
    /// Lets each living monster with ability cards cast the current step of its pattern, in left,
    /// mid, right order. Each cast fades its card in, waits for a left click when AbilityStop is
    /// set, applies the effects, fades the card out and advances the step. Example: step 4 advances
    /// to 5 and wraps to 0.
    /// </summary>
    IEnumerator EnemyTurnCo() {
        for (int i = 0; i < dungeonGameData.LevelMonsters.Count; i++) {
            // Tests health rather than isDead, so monsters at zero health but not yet flagged are
            // skipped too.
            if (dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentHealth == 0) {
                continue;
            }
            // Enemies without an ability pattern take no action here.
            if (UtilitiesGen.EnumConversionIsPossible(dungeonGameData.LevelMonsters[i].enemyName, MonsterCardEnum.Bats)) {
                // Sets attacker to this monster's CharacterEnum value, which ReturnHiveValue uses
                // to find the monster's kind.
                attacker = (CharacterEnum)(i + 1);
                startingPoint = UtilitiesGen.EnumConverter(attacker, HotSpots.None);

                yield return HandleMonsterAbilityFade(dungeonGameData.LevelMonsters[i].pattern[dungeonGameData.LevelMonsters[i].abilityToCastIndex], true);

                if (playerStats.AbilityStop) {
                    yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
                }
                // The same pattern step is faded in, applied and dissolved.
                yield return HandleActionOnPlayer(dungeonGameData.LevelMonsters[i].pattern[dungeonGameData.LevelMonsters[i].abilityToCastIndex], i);
                yield return HandleMonsterAbilityFade(dungeonGameData.LevelMonsters[i].pattern[dungeonGameData.LevelMonsters[i].abilityToCastIndex], false);
                dungeonGameData.LevelMonsters[i].abilityToCastIndex++;
                // 5 matches the pattern length built by GetPseudoRandomPattern.
                if (dungeonGameData.LevelMonsters[i].abilityToCastIndex >= 5) {
                    dungeonGameData.LevelMonsters[i].abilityToCastIndex = 0;
                }

            }

        }
    }

    /// <summary>
    /// Applies a card's bottom effects to the player. The slot's numeric value is the PlayerDeck
    /// index, so PlayerSlotEnum values must run 0, 1, 2 from left to right. Each effect starts 0.3
    /// s after the previous one without waiting for it, and the final wait gives them time to play.
    /// </summary>
    IEnumerator HandleActionOnPlayerStatsPanel(PlayerSlotEnum _playerSlotEnum) {
        PlayerAbilityDungeonData tempCardData = dungeonGameData.PlayerDeck[(int)_playerSlotEnum];
        startingPoint = UtilitiesGen.EnumConverter(_playerSlotEnum, HotSpots.None);
        effectGiver = UtilitiesGen.EnumConverterVariant<HotSpots>(_playerSlotEnum);
        for (int i = 0; i < tempCardData.logicEffectClass.botEffectsLogic.Count; i++) {
            // FillList wraps the single effect in a list for TranslateEffectsIntoActions.
            StartCoroutine(TranslateEffectsIntoActions(UtilitiesGen.FillList(tempCardData.logicEffectClass.botEffectsLogic[i]), CharacterEnum.Player, true));
            yield return new WaitForSeconds(0.3f);
        }

        yield return new WaitForSeconds(ConstantValues.DISSOLVECARDTIME);
    }

    /// <summary>
    /// Plays a whole card against an enemy: bottom effects go to the player and top effects to the
    /// target enemy, each started 0.3 s apart. After a wait, newly dead enemies start their death
    /// coroutines and their experience is granted as one total.
    /// </summary>
    IEnumerator HandleActionOnEnemy(PlayerSlotEnum _playerSlotEnum) {
        PlayerAbilityDungeonData tempCardData = dungeonGameData.PlayerDeck[(int)_playerSlotEnum];
        startingPoint = UtilitiesGen.EnumConverter(_playerSlotEnum, HotSpots.None);
        effectGiver = UtilitiesGen.EnumConverterVariant<HotSpots>(_playerSlotEnum);
        // Saved because the bottom effects run with the player as receiver.
        CharacterEnum tempReceiver = effectReceiver;
        effectReceiver = CharacterEnum.Player;
        for (int i = 0; i < tempCardData.logicEffectClass.botEffectsLogic.Count; i++) {
            StartCoroutine(TranslateEffectsIntoActions(UtilitiesGen.FillList(tempCardData.logicEffectClass.botEffectsLogic[i]), CharacterEnum.Player, true));
            yield return new WaitForSeconds(0.3f);
        }
        yield return new WaitForSeconds(0.2f);
        // Restored for the top effects, which can also be AOE effects that reach every living
        // enemy.
        effectReceiver = tempReceiver;
        for (int i = 0; i < tempCardData.logicEffectClass.topEffectsLogic.Count; i++) {
            StartCoroutine(TranslateEffectsIntoActions(UtilitiesGen.FillList(tempCardData.logicEffectClass.topEffectsLogic[i]), effectReceiver, true));
            yield return new WaitForSeconds(0.3f);
        }
        yield return new WaitForSeconds(ConstantValues.DISSOLVECARDTIME + 0.5f);
        // Flags dead enemies while collecting them, so each death and its experience happen once.
        List<int> deadEnemies = ReturnDeadEnemies();
        if (deadEnemies != null) {
            // With no new deaths the list is empty, the total stays 0 and ExpIncreased is still
            // invoked with 0.
            int expGained = 0;
            foreach (int item in deadEnemies) {
                expGained += dungeonGameData.LevelMonsters[item].possibleEnemiesInstanceData.expGiven;
                StartCoroutine(EnemyDeathCO(item));

            }
            EventManager.Invoke<Coroutine, int>(PlayerExperienceTopics.ExpIncreased, expGained);
            // Waits half a dissolve time after starting the deaths; the death coroutines
            // themselves are not awaited.
            yield return new WaitForSeconds(ConstantValues.DISSOLVECARDTIME / 2f);
        }


    }

    /// <summary>
    /// Returns the indexes of enemies at zero health not yet flagged dead, setting isDead on each.
    /// The list is empty, not null, when nobody died.
    /// </summary>
    List<int> ReturnDeadEnemies() {
        List<int> deadCharacterIndex = new List<int>();
        for (int i = 0; i < dungeonGameData.LevelMonsters.Count; i++) {
            if (dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentHealth == 0 && !dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.isDead) {
                dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.isDead = true;
                deadCharacterIndex.Add(i);
            }
        }
        return deadCharacterIndex;
    }

    /// <summary>
    /// Removes a dead enemy's cards: grants the achievement attached to the enemy's card, destroys
    /// the instantiated ability cards of its pattern and waits for the slot's card dissolve. The
    /// enemy index is cast straight to SlotEnum.
    /// </summary>
    IEnumerator EnemyDeathCO(int _enemyIndex) {
        SlotEnum slotInvolved = (SlotEnum)_enemyIndex;

        // Requests a card instance for the enemy only to read its AchievementCard component;
        // GetComponent returns null when there is none.
        AchievementCard achievementCard = EventManager.Invoke<GameObject, PossibleEnemiesInstanceData, DungeonName>(CharacterTypeEnum.Enemy.ToString() + DeckTopics.CardInstanceRequest, dungeonGameData.LevelMonsters[_enemyIndex].possibleEnemiesInstanceData, dungeonGameData.DungeonInstanceData.currentDungeon).GetComponent<AchievementCard>();
        if (achievementCard != null) {
            EventManager.Invoke<AchievementName>(AchievementTopics.SetAchievement, achievementCard.myAchievement);
        }


        // pattern is null for enemies that have no ability pattern; they have no ability cards.
        foreach (var item in dungeonGameData.LevelMonsters[_enemyIndex].pattern ?? new MonsterAbilityDungeonData[0]) {
            UnityEngine.GameObject.Destroy(item.cardInstance);
        }

        // Waits for the enemy card itself to dissolve.
        yield return EventManager.Invoke<Coroutine>(slotInvolved.ToString() + SlotTopics.CardDissolveRequest);

    }

    /// <summary>
    /// Applies one monster ability: top effects target the monster itself with its own hotspot as
    /// giver, and bottom effects target the player. The action lists serve only as non-empty
    /// markers; the effects run from logicEffectClass. TranslateEffectsIntoActions starts its
    /// effects and finishes at once, so the final DISSOLVECARDTIME wait is what gives them time to
    /// play.
    /// </summary>
    IEnumerator HandleActionOnPlayer(MonsterAbilityDungeonData _monsterAbilityDungeonData, int _monsterIndex) {
        effectReceiver = (CharacterEnum)(_monsterIndex + 1);
        // The monster's CharacterEnum name converts to its hotspot.
        effectGiver = UtilitiesGen.EnumConverterVariant<HotSpots>(effectReceiver);
        if (_monsterAbilityDungeonData.topEffectActions != null) {
            Debug.Log(_monsterAbilityDungeonData.abilityName + " has " + _monsterAbilityDungeonData.topEffectActions.Count + " top effects\n");
            yield return StartCoroutine(TranslateEffectsIntoActions(_monsterAbilityDungeonData.logicEffectClass.topEffectsLogic, effectReceiver, true));
        }
        effectReceiver = CharacterEnum.Player;
        if (_monsterAbilityDungeonData.botEffectActions != null) {
            Debug.Log(_monsterAbilityDungeonData.abilityName + " has " + _monsterAbilityDungeonData.botEffectActions.Count + " bot effects\n");
            yield return StartCoroutine(TranslateEffectsIntoActions(_monsterAbilityDungeonData.logicEffectClass.botEffectsLogic, effectReceiver, true));
        }
        yield return new WaitForSeconds(ConstantValues.DISSOLVECARDTIME);

    }

    /// <summary>
    /// Fades a pattern card in before a cast and dissolves it after.
    /// </summary>
    IEnumerator HandleMonsterAbilityFade(MonsterAbilityDungeonData _monsterAbilityDungeonData, bool _fadeIn) {
        if (_fadeIn) {
            yield return StartCoroutine(FadeInCardCO(_monsterAbilityDungeonData.cardInstance));
        }
        else {
            yield return StartCoroutine(DissolveCardCO(_monsterAbilityDungeonData.cardInstance));
        }
    }

    /// <summary>
    /// Dissolves a card: both canvas groups fade from 1 to 0 over DISSOLVECARDTIME while the
    /// shader's _ClipAmount falls from 1 to 0, one step per frame. The speed is the material's
    /// current _ClipAmount divided by DISSOLVECARDTIME. Example: with _ClipAmount at 1 and a
    /// DISSOLVECARDTIME of 0.5 s the speed is 2, so the clip reaches 0 after 0.5 s.
    /// </summary>
    protected virtual IEnumerator DissolveCardCO(GameObject _cardToDissolve) {
        UtilitiesUI.ObjectEnhancedDeactivation(_cardToDissolve.GetComponent<CanvasGroup>(), 1, 0, ConstantValues.DISSOLVECARDTIME);
        UtilitiesUI.ObjectEnhancedDeactivation(_cardToDissolve.GetComponent<Card>().commonData.background.gameObject.GetComponent<CanvasGroup>(), 1, 0, ConstantValues.DISSOLVECARDTIME);
        Material tempMaterial = _cardToDissolve.GetComponent<Card>().commonData.background.material;
        float speedStep = tempMaterial.GetFloat("_ClipAmount") / ConstantValues.DISSOLVECARDTIME;
        float distortionTimer = 1;
        while (distortionTimer > 0) {
            distortionTimer -= Time.deltaTime * speedStep;

            // Assign our new value.
            tempMaterial.SetFloat("_ClipAmount", distortionTimer);

            // Wait until next frame.
            yield return null;
        }
        // The last frame step usually overshoots below 0, so the final value is set exactly.
        tempMaterial.SetFloat("_ClipAmount", 0f);
    }

    /// <summary>
    /// Reverse of DissolveCardCO: the canvas groups fade in to 1 over FADEINTIME while _ClipAmount
    /// rises from 0 to 1 over DISSOLVECARDTIME. TakeAEnemyCard creates pattern cards with
    /// _ClipAmount at 0.
    /// </summary>
    protected virtual IEnumerator FadeInCardCO(GameObject _cardToDissolve) {
        UtilitiesUI.ObjectEnhancedActivation(_cardToDissolve.GetComponent<CanvasGroup>(), 1, ConstantValues.FADEINTIME);
        UtilitiesUI.ObjectEnhancedActivation(_cardToDissolve.GetComponent<Card>().commonData.background.gameObject.GetComponent<CanvasGroup>(), 1, ConstantValues.FADEINTIME);
        Material tempMaterial = _cardToDissolve.GetComponent<Card>().commonData.background.material;
        float speedStep = 1 / ConstantValues.DISSOLVECARDTIME;
        float distortionTimer = 0;
        while (distortionTimer < 1) {
            distortionTimer += Time.deltaTime * speedStep;

            // Assign our new value.
            tempMaterial.SetFloat("_ClipAmount", distortionTimer);

            // Wait until next frame.
            yield return null;
        }
        // Sets the exact end value after any overshoot.
        tempMaterial.SetFloat("_ClipAmount", 1f);
    }

    /// <summary>
    /// Dissolves the played card's slot and then rotates the deck. A failed slot conversion ends
    /// here, so the card is neither discarded nor replaced.
    /// </summary>
    IEnumerator HandleCardDissolve(PlayerSlotEnum _playerSlotEnum) {
        if (!UtilitiesGen.EnumConversionIsPossible(_playerSlotEnum, SlotEnum.None)) {
            Debug.LogError("There is an issue converting PlayerSlotEnum in SlotEnum during Player Card Dissolve\n");
            yield break;
        }
        SlotEnum slotInvolved = UtilitiesGen.EnumConverter(_playerSlotEnum, SlotEnum.None);
        yield return EventManager.Invoke<Coroutine>(slotInvolved.ToString() + SlotTopics.CardDissolveRequest);

        // The slot's numeric value is also the table and deck index.
        yield return PlaceCardAtTheDeckEnd((int)_playerSlotEnum);

    }

    /// <summary>
    /// Builds one ModifyPrimaryStat iterator per effect without starting any, so nothing changes
    /// and nothing plays here. Ranged values are rolled now, once. Returns null for an empty
    /// section, which HandleActionOnPlayer reads as a section with no effects.
    /// </summary>
    List<IEnumerator> TranslateEffectsInActions(List<AbilityAndTrapClass.LogicAbilityTrap> _logicEffectSection, CharacterEnum _receiver, bool shouldIPlayEffect = false) {
        List<IEnumerator> tempIenumerator = new List<IEnumerator>();
        for (int i = 0; i < _logicEffectSection.Count; i++) {
            Effects logicEffectName = _logicEffectSection[i].effect;
            int effectiveValue = CalculateEffectiveValuePreEffectAnalysis(_logicEffectSection[i].values);
            // ModifyPrimaryStat adds AOE damage bonuses into the list it receives, so it gets a
            // copy and the card's logic values stay unchanged.
            List<int> cacheList = new List<int>();
            for (int j = 0; j < _logicEffectSection[i].values.Count; j++) {
                cacheList.Add(_logicEffectSection[i].values[j]);
            }
            tempIenumerator.Add(ModifyPrimaryStat(logicEffectName, effectiveValue, _logicEffectSection[i].effectPath, _receiver, cacheList));
        }
        if (tempIenumerator.Count == 0) {
            return null;
        }
        return tempIenumerator;

    }

    /// <summary>
    /// Starts one ModifyPrimaryStat coroutine per effect and returns at once without waiting, so
    /// callers that yield on it resume immediately. Ranged values are rolled per effect here. With
    /// shouldIPlayEffect false, values are rolled but nothing is applied.
    /// </summary>
    IEnumerator TranslateEffectsIntoActions(List<AbilityAndTrapClass.LogicAbilityTrap> _logicEffectSection, CharacterEnum _receiver, bool shouldIPlayEffect = false) {
        for (int i = 0; i < _logicEffectSection.Count; i++) {
            Effects logicEffectName = _logicEffectSection[i].effect;
            int effectiveValue = CalculateEffectiveValuePreEffectAnalysis(_logicEffectSection[i].values);
            // Copied because ModifyPrimaryStat adds AOE damage bonuses into the list it receives.
            List<int> cacheList = new List<int>();
            for (int j = 0; j < _logicEffectSection[i].values.Count; j++) {
                cacheList.Add(_logicEffectSection[i].values[j]);
            }
            if (shouldIPlayEffect) {
                StartCoroutine(ModifyPrimaryStat(logicEffectName, effectiveValue, _logicEffectSection[i].effectPath, _receiver, cacheList));
            }
        }
        yield break;
    }

    /// <summary>
    /// Turns a card's value list into one number: no value gives 0, one value is used as is, and
    /// two values give a random integer in that inclusive range. Example: [2, 4] gives 2, 3 or 4,
    /// because integer Random.Range excludes its maximum and the code adds 1. More than two values
    /// logs an error and gives -1.
    /// </summary>
    int CalculateEffectiveValuePreEffectAnalysis(List<int> _values) {
        if (_values.Count == 0) {
            return 0;
        }
        if (_values.Count == 1) {
            return _values[0];
        }
        if (_values.Count == 2) {
            return UnityEngine.Random.Range(_values[0], _values[1] + 1);
        }
        UnityEngine.Debug.LogError("The int list has a count > 2\n");
        return -1;
    }

    /// <summary>
    /// Applies one effect to one receiver and plays its visual. The CardEffect for the effect names
    /// the stat it changes; the player or enemy branch then adjusts the value, updates the stat
    /// with clamping, and picks the start hotspot, end hotspot and ending. Magic and Physic values
    /// arrive positive and leave as negative life changes after defense. isMitigated is set on the
    /// AOE paths, where HandleAoeEffect has already updated every target and played their effects,
    /// so the final single effect and widget update are skipped.
    /// </summary>
    IEnumerator ModifyPrimaryStat(Effects _effect, int _value, PathName _effectPath, CharacterEnum _receiver, List<int> _values) {
        CardEffect temporaryLogicEffect = EventManager.Invoke<CardEffect, Effects>(CardEffectTopics.StatisticTopicRequest, _effect);
        // Stays -1 for stats that no branch updates.
        int valueToChange = -1;
        bool isMitigated = false;

        if (_receiver == CharacterEnum.Player) {
            switch (temporaryLogicEffect.primaryStatInvolved) {
                case PrimaryStat.Life:
                    // The sign picks the direction: a loss flows from the player's Life hotspot to
                    // the giver, a gain flows from the giver to it.
                    if (_value < 0) {
                        endPoint = effectGiver;
                        startingPoint = HotSpots.PlayerLife;
                        currentEffectGeneralEnding = EffectGeneralEnding.None;
                        EventManager.Invoke<DamageType>(DamageEffectTopics.PlayDamageEffect, DamageType.Damage);
                    }
                    else {
                        endPoint = HotSpots.PlayerLife;
                        startingPoint = effectGiver;
                        currentEffectGeneralEnding = EffectGeneralEnding.Bonus;

                    }
                    switch (_effect) {
                        // Immediate and ImmediateBuffable values are stored positive and negated
                        // here with no defense step: 3 becomes -3 life.
                        case Effects.Immediate:
                        case Effects.ImmediateBuffable:
                            _value = -_value;
                            endPoint = HotSpots.PlayerLife;
                            break;
                        case Effects.Magic:
                        case Effects.Physic:
                            // Example: attack 5 against defense 2 becomes -3 life; attack 2
                            // against defense 3 becomes 0, shown as a parry on the shield.
                            _value = ReturnValueMitigatedByDefense(_value, playerStats.CurrentDefense);
                            if (_value == 0) {
                                endPoint = HotSpots.PlayerShield;
                                currentEffectGeneralEnding = EffectGeneralEnding.Parry;
                            }
                            else {
                                endPoint = HotSpots.PlayerLife;
                                currentEffectGeneralEnding = EffectGeneralEnding.Crit;
                                // The damage flash is delayed 0.55 s.
                                UtilitiesGen.CallMethod(0.55f, () => EventManager.Invoke<DamageType>(DamageEffectTopics.PlayDamageEffect, DamageType.Damage));
                            }
                            startingPoint = effectGiver;
                            // The sound comes from GetAudioClipRequest for the effect's visual
                            // family.
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, EventManager.Invoke<AudioClipName, EffectBaseType>(EffectTopics.GetAudioClipRequest, GetGraphicEffect(_effect)));
                            break;
                        case Effects.HiveMagic:
                        case Effects.HivePhysic:
                            // Multiplied by the number of living monsters sharing the attacker's
                            // name before defense is subtracted.
                            _value = ReturnHiveValue(_value);
                            _value = ReturnValueMitigatedByDefense(_value, playerStats.CurrentDefense);
                            if (_value == 0) {
                                endPoint = HotSpots.PlayerShield;
                                currentEffectGeneralEnding = EffectGeneralEnding.Parry;
                            }
                            else {
                                endPoint = HotSpots.PlayerLife;
                                currentEffectGeneralEnding = EffectGeneralEnding.Crit;
                                UtilitiesGen.CallMethod(0.55f, () => EventManager.Invoke<DamageType>(DamageEffectTopics.PlayDamageEffect, DamageType.Damage));
                            }
                            startingPoint = effectGiver;
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, EventManager.Invoke<AudioClipName, EffectBaseType>(EffectTopics.GetAudioClipRequest, GetGraphicEffect(_effect)));
                            break;
                        case Effects.HiveHealth:
                            _value = ReturnHiveValue(_value);
                            if (_value < 0) {
                                endPoint = effectGiver;
                                startingPoint = HotSpots.PlayerLife;
                            }
                            else {
                                endPoint = HotSpots.PlayerLife;
                                startingPoint = effectGiver;
                                EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Potion);
                            }

                            break;
                        // AOE life effects cannot target the player; the coroutine logs and stops
                        // without changing anything.
                        case Effects.MagicAOE:
                        case Effects.PhysicAOE:
                        case Effects.HealthAOE:
                        case Effects.HiveHealthAOE:
                            UnityEngine.Debug.LogError("When effect Receiver is player there shouldn't be this kind of effect\n");
                            yield break;
                        default:

                            // Uses the start hotspot chosen by the sign check: PlayerLife as start
                            // means the value is a loss.
                            if (startingPoint != HotSpots.PlayerLife) {
                                EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Potion);
                            }
                            else {
                                currentEffectGeneralEnding = EffectGeneralEnding.None;
                                EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.MagicDamage);
                            }
                            break;
                    }

                    // Clamped between 0 and MaxLife. Example: life 8 plus 5 with MaxLife 10 gives
                    // 10.
                    playerStats.CurrentLife = ReturnModifiedSensibleValue(_value, playerEconomy.MaxLife, playerStats.CurrentLife);
                    valueToChange = playerStats.CurrentLife;
                    Debug.Log("Life " + valueToChange + "\n");
                    break;
                // Player defense has no bounds: any value is added, and zero or a negative value
                // counts as a malus.
                case PrimaryStat.Shield:
                    endPoint = HotSpots.PlayerShield;
                    startingPoint = effectGiver;
                    switch (_effect) {
                        case Effects.HiveDefense:
                            _value = ReturnHiveValue(_value);
                            break;
                        case Effects.DefenseAOE:
                        case Effects.HiveDefenseAOE:
                            UnityEngine.Debug.LogError("When effect Receiver is player there shouldn't be this kind of effect " + _effect + " with this primary stat " + temporaryLogicEffect.primaryStatInvolved + "\n");
                            yield break;
                        default:
                            break;
                    }
                    // The sign is read after hive multiplication.
                    if (_value > 0) {
                        currentEffectGeneralEnding = EffectGeneralEnding.Bonus;
                        UtilitiesGen.CallMethod(0.4f, () => EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.ShieldBonus));
                    }
                    else {
                        currentEffectGeneralEnding = EffectGeneralEnding.Malus;
                        UtilitiesGen.CallMethod(0.2f, () => EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.BrokenShield));
                    }

                    playerStats.CurrentDefense += _value;
                    valueToChange = playerStats.CurrentDefense;
                    Debug.Log("Shield " + valueToChange + "\n");
                    break;
                case PrimaryStat.Energy:
                    // Energy is clamped between 0 and MaxEnergy below; the direction is chosen
                    // from the value before hive multiplication.
                    if (_value < 0) {
                        endPoint = effectGiver;
                        startingPoint = HotSpots.PlayerEnergy;
                    }
                    else {
                        endPoint = HotSpots.PlayerEnergy;
                        startingPoint = effectGiver;
                        EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Potion);
                    }
                    switch (_effect) {
                        case Effects.HiveEnergy:
                            _value = ReturnHiveValue(_value);
                            break;
                        default:
                            break;
                    }
                    playerStats.CurrentEnergy = ReturnModifiedSensibleValue(_value, playerEconomy.MaxEnergy, playerStats.CurrentEnergy);
                    valueToChange = playerStats.CurrentEnergy;
                    Debug.Log("Energy " + valueToChange + "\n");
                    break;
                // Mana is handled like energy, clamped between 0 and MaxMana.
                case PrimaryStat.Mana:
                    if (_value < 0) {
                        endPoint = effectGiver;
                        startingPoint = HotSpots.PlayerMana;
                    }
                    else {
                        endPoint = HotSpots.PlayerMana;
                        startingPoint = effectGiver;
                        EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Potion);
                    }
                    switch (_effect) {
                        case Effects.HiveMana:
                            _value = ReturnHiveValue(_value);
                            break;
                        default:
                            break;
                    }
                    playerStats.CurrentMana = ReturnModifiedSensibleValue(_value, playerEconomy.MaxMana, playerStats.CurrentMana);
                    valueToChange = playerStats.CurrentMana;
                    Debug.Log("Mana " + valueToChange + "\n");
                    break;
                // Fire markers on the player pass through the fire resistance buff. NoFire sets
                // the change to minus the current marker, which clears it.
                case PrimaryStat.FireMarker:
                    endPoint = HotSpots.PlayerFireMarker;
                    startingPoint = effectGiver;
                    switch (_effect) {
                        case Effects.HiveFire:
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Fire);
                            _value = ReturnHiveValue(_value);
                            break;
                        case Effects.FireAOE:
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Fire);
                            UnityEngine.Debug.LogError("When effect Receiver is enemy there shouldn't be this kind of effect " + _effect + " with this primary stat " + temporaryLogicEffect.primaryStatInvolved + "\n");
                            yield break;
                        case Effects.NoFire:
                            _value = -dungeonGameData.CurrentFireMarkerValue;
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Potion);
                            break;
                        default:
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Fire);
                            break;
                    }
                    // Example: marker 2 plus an incoming 3 with DefenseFromFire 1 gives 4.
                    dungeonGameData.CurrentFireMarkerValue = ReturnModifiedMarkerSensibleValue(_value, dungeonGameData.CurrentFireMarkerValue, BuffEquipmentCard.DefenseFromFire);
                    valueToChange = dungeonGameData.CurrentFireMarkerValue;
                    Debug.Log("FireMarker " + valueToChange + "\n");
                    break;
                case PrimaryStat.PoisonMarker:
                    endPoint = HotSpots.PlayerPoisonMarker;
                    startingPoint = effectGiver;
                    switch (_effect) {
                        case Effects.HivePoison:
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Poison);
                            _value = ReturnHiveValue(_value);
                            break;
                        case Effects.PoisonAOE:
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Poison);
                            UnityEngine.Debug.LogError("When effect Receiver is enemy there shouldn't be this kind of effect " + _effect + " with this primary stat " + temporaryLogicEffect.primaryStatInvolved + "\n");
                            yield break;
                        case Effects.NoPoison:
                            _value = -dungeonGameData.CurrentPoisonMarkerValue;
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Potion);
                            break;
                        default:
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Poison);
                            break;
                    }

                    dungeonGameData.CurrentPoisonMarkerValue = ReturnModifiedMarkerSensibleValue(_value, dungeonGameData.CurrentPoisonMarkerValue, BuffEquipmentCard.DefenseFromPoison);
                    valueToChange = dungeonGameData.CurrentPoisonMarkerValue;
                    Debug.Log("PoisonMarker " + valueToChange + "\n");
                    break;
                // Ice on the player lowers both current defense and baseDefenseInThisRun by the
                // marker gained, so later turns regenerate toward the lowered base. NoIce restores
                // the base from equipment and clears the marker without touching current defense.
                case PrimaryStat.IceMarker:
                    endPoint = HotSpots.PlayerIceMarker;
                    startingPoint = effectGiver;
                    switch (_effect) {
                        case Effects.HiveIce:
                            _value = ReturnHiveValue(_value);
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Ice);
                            break;
                        case Effects.IceAOE:
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Ice);
                            UnityEngine.Debug.LogError("When effect Receiver is player there shouldn't be this kind of effect " + _effect + " with this primary stat " + temporaryLogicEffect.primaryStatInvolved + "\n");
                            yield break;
                        case Effects.NoIce:
                            baseDefenseInThisRun = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName.Equals(BuffEquipmentCard.Defense)).Value;
                            dungeonGameData.CurrentIceMarkerValue = 0;
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Potion);
                            break;
                        default:
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Ice);
                            break;
                    }

                    if (!_effect.Equals(Effects.NoIce)) {
                        // With DefenseFromIce the helper returns the amount gained after
                        // resistance, not the new total. Example: incoming 3 with resistance 1
                        // gives 2, so defense and base drop by 2 and the marker rises by 2;
                        // resistance 4 gives 0.
                        int tempDiff = ReturnModifiedMarkerSensibleValue(_value, dungeonGameData.CurrentIceMarkerValue, BuffEquipmentCard.DefenseFromIce);
                        playerStats.CurrentDefense -= tempDiff;
                        baseDefenseInThisRun -= tempDiff;
                        dungeonGameData.CurrentIceMarkerValue += tempDiff;
                    }

                    valueToChange = dungeonGameData.CurrentIceMarkerValue;

                    // The shield shows frozen while any ice marker remains.
                    EventManager.Invoke<ShieldState>(CharacterEnum.Player.ToString() + PrimaryStat.Shield + ShieldTopics.ArmorStateChanged, (valueToChange > 0 ? ShieldState.Frozen : ShieldState.Normal));
                    EventManager.Invoke<Coroutine, int>(CharacterEnum.Player.ToString() + PrimaryStat.Shield + PrimaryStatTopics.PrimaryStatNewValue, playerStats.CurrentDefense);

                    Debug.Log("IceMarker " + valueToChange + "\n");
                    break;
                case PrimaryStat.InvulnerabilityMarker:
                    switch (_effect) {
                        case Effects.HiveInvulnerability:
                            _value = ReturnHiveValue(_value);
                            break;
                        // NoInvulnerability removes the whole marker; invulnerability has no
                        // resistance buff.
                        case Effects.NoInvulnerability:
                            _value = -dungeonGameData.CurrentInvulnerabilityMarkerValue;
                            break;
                        case Effects.InvulnerabilityAOE:
                            UnityEngine.Debug.LogError("When effect Receiver is enemy there shouldn't be this kind of effect " + _effect + " with this primary stat " + temporaryLogicEffect.primaryStatInvolved + "\n");
                            yield break;
                        default:
                            break;
                    }
                    dungeonGameData.CurrentInvulnerabilityMarkerValue = ReturnModifiedMarkerSensibleValue(_value, dungeonGameData.CurrentInvulnerabilityMarkerValue, BuffEquipmentCard.None);
                    valueToChange = dungeonGameData.CurrentInvulnerabilityMarkerValue;
                    Debug.Log("InvulnerabilityMarker " + valueToChange + "\n");
                    break;
                // Gold is floored at 0 but has no upper bound.
                case PrimaryStat.Gold:
                    if (_value < 0) {
                        endPoint = effectGiver;
                        startingPoint = HotSpots.PlayerGold;
                    }
                    else {
                        endPoint = HotSpots.PlayerGold;
                        startingPoint = effectGiver;
                    }
                    playerEconomy.CurrentGold += _value;
                    if (playerEconomy.CurrentGold < 0) {
                        playerEconomy.CurrentGold = 0;
                    }
                    valueToChange = playerEconomy.CurrentGold;
                    EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Money);
                    Debug.Log("Gold " + valueToChange + "\n");
                    break;
                default:
                    break;
            }
        }
        else if (_receiver != CharacterEnum.None) {

            // Any receiver other than Player and None is an enemy, found at LevelMonsters index
            // receiver value minus 1.
            PossibleEnemiesInstanceData tempPossibleEnemiesInstanceData = dungeonGameData.LevelMonsters[(int)_receiver - 1].possibleEnemiesInstanceData;
            startingPoint = effectGiver;
            PrimaryStat targetName = temporaryLogicEffect.primaryStatInvolved;
            switch (targetName) {
                case PrimaryStat.Life:
                    // By default the effect ends on the enemy's Life hotspot with no special
                    // ending; hotspot names are built from the receiver name plus a suffix and
                    // must exist in HotSpots.
                    string enumString = _receiver + "Life";
                    endPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(enumString);
                    currentEffectGeneralEnding = EffectGeneralEnding.None;
                    if (_value < 0) {
                        currentEffectGeneralEnding = EffectGeneralEnding.Damage;
                        // When a loss comes from a giver whose hotspot name lacks Player, such as
                        // a monster's own top effect, the effect starts and ends on the same
                        // hotspot.
                        if (!effectGiver.ToString().Contains("Player")) {
                            endPoint = startingPoint;
                            Debug.Log("MI SONO FATTO MALE DA SOLO KEK " + currentEffectGeneralEnding);
                        }
                    }
                    switch (_effect) {
                        // When the player attacks, the Magic equipment bonus is added both to the
                        // rolled value and to each range bound, so HandleAoeEffect rerolls every
                        // target with the bonus. Example: values [2, 4] with bonus 1 become [3,
                        // 5].
                        case Effects.MagicAOE:
                            isMitigated = true;
                            if (attacker == CharacterEnum.Player) {
                                int extraDamage = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName == BuffEquipmentCard.Magic).Value;
                                _value += extraDamage;
                                for (int i = 0; i < _values.Count; i++) {
                                    _values[i] += extraDamage;
                                }
                            }
                            // Defense is subtracted per target inside HandleAoeEffect.
                            HandleAoeEffect(ReturnEnemiesAffectedByAoe(), PrimaryStat.Life, _value, true, _effectPath, _effect, _values);
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.MagicAttack);
                            break;
                        case Effects.PhysicAOE:
                            isMitigated = true;
                            if (attacker == CharacterEnum.Player) {
                                int extraDamage = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName == BuffEquipmentCard.Physic).Value;
                                _value += extraDamage;
                                for (int i = 0; i < _values.Count; i++) {
                                    _values[i] += extraDamage;
                                }
                            }
                            HandleAoeEffect(ReturnEnemiesAffectedByAoe(), PrimaryStat.Life, _value, true, _effectPath, _effect, _values);
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.PhysicAttack);
                            break;
                        // Heals every living enemy with no defense step.
                        case Effects.HealthAOE:
                            isMitigated = true;
                            HandleAoeEffect(ReturnEnemiesAffectedByAoe(), PrimaryStat.Life, _value, false, _effectPath, _effect, _values);
                            enumString = _receiver + "Life";
                            endPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(enumString);
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Potion);
                            break;
                        // The Magic bonus is added only for the player's attacks, then the enemy's
                        // current defense is subtracted. A result of 0 ends on the enemy's Shield
                        // hotspot as a parry; a loss ends on the enemy's own hotspot as a crit.
                        case Effects.Magic:
                            if (attacker == CharacterEnum.Player) {
                                int extraDamage = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName == BuffEquipmentCard.Magic).Value;
                                _value += extraDamage;
                            }
                            _value = ReturnValueMitigatedByDefense(_value, tempPossibleEnemiesInstanceData.currentDefense);
                            if (_value == 0) {
                                enumString = _receiver + "Shield";
                                currentEffectGeneralEnding = EffectGeneralEnding.Parry;
                            }
                            else if (_value < 0) {
                                enumString = _receiver.ToString();
                                currentEffectGeneralEnding = EffectGeneralEnding.Crit;
                            }
                            else {
                                enumString = _receiver.ToString();
                                currentEffectGeneralEnding = EffectGeneralEnding.Damage;
                            }
                            endPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(enumString);
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.MagicAttack);
                            break;
                        // Same rule as Magic, with the Physic bonus.
                        case Effects.Physic:
                            if (attacker == CharacterEnum.Player) {
                                int extraDamage = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName == BuffEquipmentCard.Physic).Value;
                                _value += extraDamage;
                            }
                            _value = ReturnValueMitigatedByDefense(_value, tempPossibleEnemiesInstanceData.currentDefense);
                            if (_value == 0) {
                                enumString = _receiver + "Shield";
                                endPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(enumString);
                                currentEffectGeneralEnding = EffectGeneralEnding.Parry;
                            }
                            else if (_value < 0) {
                                enumString = _receiver.ToString();
                                endPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(enumString);
                                currentEffectGeneralEnding = EffectGeneralEnding.Crit;
                            }
                            else {
                                enumString = _receiver.ToString();
                                endPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(enumString);
                                currentEffectGeneralEnding = EffectGeneralEnding.Damage;
                                Debug.Log("NON CI ENTRERA' MAI QUA DENTRO\n");
                            }
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.PhysicAttack);
                            break;
                        // Multiplied by the living monsters of the attacker's kind, then applied
                        // to every living enemy.
                        case Effects.HiveHealthAOE:
                            isMitigated = true;
                            _value = ReturnHiveValue(_value);
                            HandleAoeEffect(ReturnEnemiesAffectedByAoe(), PrimaryStat.Life, _value, false, _effectPath, _effect, _values);
                            enumString = _receiver + "Life";
                            endPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(enumString);
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Potion);
                            break;
                        case Effects.HiveHealth:
                            _value = ReturnHiveValue(_value);
                            enumString = _receiver + "Life";
                            endPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(enumString);
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Potion);
                            break;
                        case Effects.HiveMagic:
                        case Effects.HivePhysic:
                            _value = ReturnHiveValue(_value);
                            _value = ReturnValueMitigatedByDefense(_value, tempPossibleEnemiesInstanceData.currentDefense);
                            if (_value == 0) {
                                enumString = _receiver + "Shield";
                                endPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(enumString);
                                currentEffectGeneralEnding = EffectGeneralEnding.Parry;
                            }
                            else if (_value < 0) {
                                enumString = _receiver.ToString();
                                endPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(enumString);
                                currentEffectGeneralEnding = EffectGeneralEnding.Crit;
                            }
                            else {
                                enumString = _receiver.ToString();
                                endPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(enumString);
                                currentEffectGeneralEnding = EffectGeneralEnding.Damage;
                            }
                            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, EventManager.Invoke<AudioClipName, EffectBaseType>(EffectTopics.GetAudioClipRequest, GetGraphicEffect(_effect)));
                            break;
                        default:
                            break;
                    }
                    // Single-target path: health is clamped between 0 and maxHealth.
                    if (!isMitigated) {
                        tempPossibleEnemiesInstanceData.currentHealth = ReturnModifiedSensibleValue(_value, tempPossibleEnemiesInstanceData.maxHealth, tempPossibleEnemiesInstanceData.currentHealth);
                        valueToChange = tempPossibleEnemiesInstanceData.currentHealth;
                        // Parries end on a Shield hotspot and show no floating number.
                        if (!endPoint.ToString().Contains("Shield")) {
                            Vector3 tempPosition = EventManager.Invoke<Vector3, HotSpots>(EffectTopics.HotspotPositionRequest, UtilitiesGen.EnumConverterVariant<HotSpots>(effectReceiver + "Life"));
                            // The floating number appears 0.4 s later, as the effect lands.
                            UtilitiesGen.CallMethod(0.4f, () => EventManager.Invoke(FloatingFeedbackTopics.SpawnFloatingFeedback, tempPosition, _value, 1.0f, ConstantValues.DISSOLVECARDTIME * ConstantValues.FLOATINGTIME));
                            Debug.Log(_receiver + " Life " + valueToChange + "\n");
                        }
                    }
                    break;
                // The ending follows the sign before any hive multiplication.
                case PrimaryStat.Shield:

                    if (_value > 0) {
                        currentEffectGeneralEnding = EffectGeneralEnding.Bonus;
                        UtilitiesGen.CallMethod(0.4f, () => EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.ShieldBonus));
                    }
                    else {
                        currentEffectGeneralEnding = EffectGeneralEnding.Malus;
                        UtilitiesGen.CallMethod(0.2f, () => EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.BrokenShield));
                    }
                    switch (_effect) {
                        case Effects.HiveDefense:
                            _value = ReturnHiveValue(_value);
                            break;
                        // DefenseAOE adds the value to every living enemy's defense inside
                        // HandleAoeEffect.
                        case Effects.DefenseAOE:
                            isMitigated = true;
                            HandleAoeEffect(ReturnEnemiesAffectedByAoe(), PrimaryStat.Shield, _value, false, _effectPath, _effect, _values);
                            break;
                        case Effects.HiveDefenseAOE:
                            isMitigated = true;
                            _value = ReturnHiveValue(_value);
                            HandleAoeEffect(ReturnEnemiesAffectedByAoe(), PrimaryStat.Shield, _value, false, _effectPath, _effect, _values);
                            break;
                        default:
                            break;
                    }

                    string stringResult = _receiver + "Shield";
                    endPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(stringResult);
                    startingPoint = effectGiver;
                    if (!isMitigated) {
                        tempPossibleEnemiesInstanceData.currentDefense += _value;
                        valueToChange = tempPossibleEnemiesInstanceData.currentDefense;
                        Debug.Log(_receiver + " Shield " + valueToChange + "\n");
                    }

                    break;
                // Fire markers on enemies: the Fire bonus applies only to the player's attacks,
                // and no resistance is checked.
                case PrimaryStat.FireMarker:
                    stringResult = _receiver + "FireMarker";

                    endPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(stringResult);
                    startingPoint = effectGiver;
                    switch (_effect) {
                        case Effects.Fire:
                            if (attacker == CharacterEnum.Player) {
                                int extraDamage = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName == BuffEquipmentCard.Fire).Value;
                                _value += extraDamage;
                            }
                            break;
                        case Effects.HiveFire:
                            _value = ReturnHiveValue(_value);
                            break;
                        case Effects.FireAOE:
                            if (attacker == CharacterEnum.Player) {
                                int extraDamage = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName == BuffEquipmentCard.Fire).Value;
                                _value += extraDamage;
                                for (int i = 0; i < _values.Count; i++) {
                                    _values[i] += extraDamage;
                                }
                            }
                            isMitigated = true;
                            HandleAoeEffect(ReturnEnemiesAffectedByAoe(), PrimaryStat.FireMarker, _value, false, _effectPath, _effect, _values);
                            break;
                        // NoFire clears the marker, hides its widget and ends the coroutine before
                        // any effect plays.
                        case Effects.NoFire:
                            _value = 0;
                            tempPossibleEnemiesInstanceData.currentFireMarker = 0;
                            EventManager.Invoke<Coroutine, Visibility>(_receiver.ToString() + PrimaryStat.FireMarker + PrimaryStatTopics.PrimaryStatVisibility, Visibility.Off);
                            yield break;
                        default:
                            break;
                    }

                    if (!isMitigated) {
                        // Example: marker 1 plus 3 gives 4; a negative change floors the marker at
                        // 0.
                        tempPossibleEnemiesInstanceData.currentFireMarker = ReturnModifiedMarkerSensibleValue(_value, tempPossibleEnemiesInstanceData.currentFireMarker);
                        valueToChange = tempPossibleEnemiesInstanceData.currentFireMarker;
                        Debug.Log("FireMarker " + valueToChange + "\n");
                        // The fire sound plays 0.3 s after the marker update.
                        yield return new WaitForSeconds(0.3f);
                        EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Fire);
                    }

                    break;
                // Poison follows the same rules as fire, with the Poison bonus.
                case PrimaryStat.PoisonMarker:
                    stringResult = _receiver + "PoisonMarker";
                    endPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(stringResult);
                    startingPoint = effectGiver;
                    switch (_effect) {
                        case Effects.Poison:
                            if (attacker == CharacterEnum.Player) {
                                int extraDamage = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName == BuffEquipmentCard.Poison).Value;
                                _value += extraDamage;
                            }
                            break;
                        case Effects.HivePoison:
                            _value = ReturnHiveValue(_value);
                            break;
                        case Effects.PoisonAOE:
                            if (attacker == CharacterEnum.Player) {
                                int extraDamage = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName == BuffEquipmentCard.Poison).Value;
                                _value += extraDamage;
                                for (int i = 0; i < _values.Count; i++) {
                                    _values[i] += extraDamage;
                                }
                            }
                            isMitigated = true;
                            HandleAoeEffect(ReturnEnemiesAffectedByAoe(), PrimaryStat.PoisonMarker, _value, false, _effectPath, _effect, _values);
                            break;
                        case Effects.NoPoison:
                            _value = 0;
                            tempPossibleEnemiesInstanceData.currentPoisonMarker = 0;
                            EventManager.Invoke<Coroutine, Visibility>(_receiver.ToString() + PrimaryStat.PoisonMarker + PrimaryStatTopics.PrimaryStatVisibility, Visibility.Off);
                            yield break;
                        default:
                            break;
                    }

                    if (!isMitigated) {
                        tempPossibleEnemiesInstanceData.currentPoisonMarker = ReturnModifiedMarkerSensibleValue(_value, tempPossibleEnemiesInstanceData.currentPoisonMarker);

                        valueToChange = tempPossibleEnemiesInstanceData.currentPoisonMarker;
                        Debug.Log("PoisonMarker " + valueToChange + "\n");
                        yield return new WaitForSeconds(0.3f);
                        EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Poison);
                    }

                    break;
                // Ice markers on enemies: besides raising the marker, the full applied value is
                // taken from both baseDefense and currentDefense.
                case PrimaryStat.IceMarker:
                    stringResult = _receiver + "IceMarker";
                    endPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(stringResult);
                    startingPoint = effectGiver;
                    switch (_effect) {
                        case Effects.Ice:
                            if (attacker == CharacterEnum.Player) {
                                int extraDamage = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName == BuffEquipmentCard.Ice).Value;
                                _value += extraDamage;
                            }
                            break;
                        case Effects.HiveIce:
                            _value = ReturnHiveValue(_value);
                            break;
                        case Effects.IceAOE:
                            if (attacker == CharacterEnum.Player) {
                                int extraDamage = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName == BuffEquipmentCard.Ice).Value;
                                _value += extraDamage;
                                for (int i = 0; i < _values.Count; i++) {
                                    _values[i] += extraDamage;
                                }
                            }
                            isMitigated = true;
                            HandleAoeEffect(ReturnEnemiesAffectedByAoe(), PrimaryStat.IceMarker, _value, false, _effectPath, _effect, _values);
                            break;
                        case Effects.NoIce:
                            // NoIce adds current defense minus base defense back to current
                            // defense, clears the marker, hides its widget and ends before any
                            // effect plays.
                            int iceAmount = tempPossibleEnemiesInstanceData.currentDefense - tempPossibleEnemiesInstanceData.baseDefense;
                            tempPossibleEnemiesInstanceData.currentDefense += iceAmount;
                            tempPossibleEnemiesInstanceData.currentIceMarker = 0;
                            EventManager.Invoke<Coroutine, Visibility>(_receiver.ToString() + PrimaryStat.IceMarker + PrimaryStatTopics.PrimaryStatVisibility, Visibility.Off);
                            yield break;
                        default:
                            break;
                    }
                    if (!isMitigated) {

                        if (!_effect.Equals(Effects.NoIce)) {
                            tempPossibleEnemiesInstanceData.currentIceMarker = ReturnModifiedMarkerSensibleValue(_value, tempPossibleEnemiesInstanceData.currentIceMarker);
                        }

                        valueToChange = tempPossibleEnemiesInstanceData.currentIceMarker;
                        EventManager.Invoke<ShieldState>(_receiver.ToString() + PrimaryStat.Shield + ShieldTopics.ArmorStateChanged, (valueToChange > 0 ? ShieldState.Frozen : ShieldState.Normal));

                        // Example: ice 2 on an enemy with base and current defense 3 leaves both
                        // at 1, and CheckPreEnemyTurnEffects then drifts toward the new base.
                        tempPossibleEnemiesInstanceData.baseDefense -= _value;
                        tempPossibleEnemiesInstanceData.currentDefense -= _value;
                        EventManager.Invoke<Coroutine, int>(_receiver.ToString() + PrimaryStat.Shield + PrimaryStatTopics.PrimaryStatNewValue, tempPossibleEnemiesInstanceData.currentDefense);


                        Debug.Log("IceMarker " + valueToChange + "\n");
                        yield return new WaitForSeconds(0.3f);
                        EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.Ice);
                    }

                    break;
                // Invulnerability effects change nothing on enemies here.
                case PrimaryStat.InvulnerabilityMarker:
                    break;
                // Energy, mana and gold cannot target enemies; the coroutine logs and stops.
                case PrimaryStat.Energy:
                case PrimaryStat.Mana:
                case PrimaryStat.Gold:
                    UnityEngine.Debug.LogError("No effect with this primary stat " + temporaryLogicEffect.primaryStatInvolved + " should exist in the top section\n");
                    yield break;
                default:
                    break;
            }
        }
        else {
            // Nothing is changed, but the effect below still plays because isMitigated stays
            // false.
            UnityEngine.Debug.LogError("Effect Receiver is none when it shouldn't be");
        }
        // Plays the single effect from startingPoint to endPoint and waits for it, then sends the
        // new value to the widget whose topic is the receiver name, the stat name and
        // PrimaryStatNewValue.
        if (!isMitigated) {
            yield return EventManager.Invoke<Coroutine, GenerateEffect[]>(EffectTopics.PlayEffectRequest, new GenerateEffect[] { new GenerateEffect(_effectPath, GetGraphicEffect(_effect), startingPoint, endPoint, currentEffectGeneralEnding, 0.6f) });
            yield return EventManager.Invoke<Coroutine, int>(_receiver.ToString() + temporaryLogicEffect.primaryStatInvolved + PrimaryStatTopics.PrimaryStatNewValue, valueToChange);
        }

    }


    /// <summary>
    /// Multiplies a hive effect by the number of monsters sharing the attacker's name that are not
    /// flagged dead. Example: value 2 with three such monsters gives 6. attacker must hold an enemy
    /// value here, since it minus one is used as a LevelMonsters index.
    /// </summary>
    int ReturnHiveValue(int _originalValue) {
        PossibleEnemies enemyAttackerName = dungeonGameData.LevelMonsters[(int)attacker - 1].enemyName;
        return _originalValue * (dungeonGameData.LevelMonsters.FindAll(x => x.enemyName == enemyAttackerName && !x.possibleEnemiesInstanceData.isDead).Count);
    }

    /// <summary>
    /// Returns the LevelMonsters indexes of enemies with nonzero health, in left to right order.
    /// </summary>
    List<int> ReturnEnemiesAffectedByAoe() {
        List<int> result = new List<int>();
        for (int i = 0; i < dungeonGameData.LevelMonsters.Count; i++) {
            if (dungeonGameData.LevelMonsters[i].possibleEnemiesInstanceData.currentHealth != 0) {
                result.Add(i);

            }
            UnityEngine.Debug.Log("Indice Mostro coinvolto aoe " + i);
        }
        return result;
    }

    /// <summary>
    /// Applies one AOE effect to each listed enemy. Per target the value is rerolled when there are
    /// two range bounds, reduced by that target's defense when _isMitigated is true, applied to the
    /// stat, and given its own end hotspot and ending. Widget updates run 0.4 s later, and all
    /// effects start from the shared startingPoint and are played together at the end without
    /// waiting.
    /// </summary>
    void HandleAoeEffect(List<int> _monsterAffectedIndexes, PrimaryStat _primaryStatInvolved, int _value, bool _isMitigated, PathName _effectPath, Effects _effect, List<int> _values) {

        // Used as the end hotspot for stats that have no case below.
        HotSpots tempEndPoint = HotSpots.PlayerDeck;
        List<GenerateEffect> tempGeneral = new List<GenerateEffect>();

        for (int i = 0; i < _monsterAffectedIndexes.Count; i++) {
            int valueCopied;
            // Example: range [3, 5] on three targets can give 3, 5 and 4.
            if (_values.Count > 1) {
                valueCopied = CalculateEffectiveValuePreEffectAnalysis(_values);

            }
            else {
                valueCopied = _value;

            }
            if (_isMitigated) {
                valueCopied = ReturnValueMitigatedByDefense(valueCopied, dungeonGameData.LevelMonsters[_monsterAffectedIndexes[i]].possibleEnemiesInstanceData.currentDefense);
            }

            PossibleEnemiesInstanceData tempPossibleEnemiesInstanceData = dungeonGameData.LevelMonsters[_monsterAffectedIndexes[i]].possibleEnemiesInstanceData;
            // Copied so the delayed widget callback reads this target's index and not the loop's
            // final one.
            int temp_i = i;

            int finalValue = -1;

            switch (_primaryStatInvolved) {
                case PrimaryStat.Life:
                    tempPossibleEnemiesInstanceData.currentHealth = ReturnModifiedSensibleValue(valueCopied, tempPossibleEnemiesInstanceData.maxHealth, tempPossibleEnemiesInstanceData.currentHealth);
                    finalValue = tempPossibleEnemiesInstanceData.currentHealth;
                    Vector3 tempPosition;
                    // A fully blocked hit ends on that enemy's Shield hotspot as a parry.
                    if (valueCopied == 0) {
                        string shieldString = (CharacterEnum)(_monsterAffectedIndexes[i] + 1) + "Shield";
                        tempEndPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(shieldString);
                        currentEffectGeneralEnding = EffectGeneralEnding.Parry;
                        UnityEngine.Debug.Log("value: " + valueCopied + " end point: " + shieldString);
                        tempPosition = EventManager.Invoke<Vector3, HotSpots>(EffectTopics.HotspotPositionRequest, UtilitiesGen.EnumConverterVariant<HotSpots>(tempEndPoint));
                    }
                    else if (valueCopied < 0) {
                        // A loss ends on the enemy's own hotspot as a crit, with the floating
                        // number over its Life hotspot.
                        string lifeString = (CharacterEnum)(_monsterAffectedIndexes[i] + 1) + "";
                        tempEndPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(lifeString);
                        currentEffectGeneralEnding = EffectGeneralEnding.Crit;
                        UnityEngine.Debug.Log("value: " + valueCopied + " end point: " + lifeString);
                        tempPosition = EventManager.Invoke<Vector3, HotSpots>(EffectTopics.HotspotPositionRequest, UtilitiesGen.EnumConverterVariant<HotSpots>(tempEndPoint + "Life"));
                    }
                    else {
                        string lifeString = (CharacterEnum)(_monsterAffectedIndexes[i] + 1) + "";
                        tempEndPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(lifeString);
                        currentEffectGeneralEnding = EffectGeneralEnding.None;
                        UnityEngine.Debug.Log("value: " + valueCopied + " end point: " + lifeString);
                        tempPosition = EventManager.Invoke<Vector3, HotSpots>(EffectTopics.HotspotPositionRequest, UtilitiesGen.EnumConverterVariant<HotSpots>(tempEndPoint + "Life"));
                    }

                    UtilitiesGen.CallMethod(0.4f, () => EventManager.Invoke(FloatingFeedbackTopics.SpawnFloatingFeedback, tempPosition, valueCopied, 1.0f, ConstantValues.DISSOLVECARDTIME * ConstantValues.FLOATINGTIME));
                    break;
                // Defense is added with no bounds.
                case PrimaryStat.Shield:
                    tempPossibleEnemiesInstanceData.currentDefense += valueCopied;
                    finalValue = tempPossibleEnemiesInstanceData.currentDefense;
                    string stringResult = ((CharacterEnum)(_monsterAffectedIndexes[i] + 1)) + "Shield";
                    tempEndPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(stringResult);
                    if (valueCopied > 0) {
                        currentEffectGeneralEnding = EffectGeneralEnding.Bonus;
                    }
                    else {
                        currentEffectGeneralEnding = EffectGeneralEnding.Malus;
                    }
                    break;
                case PrimaryStat.Energy:
                    break;
                case PrimaryStat.Mana:
                    break;
                case PrimaryStat.FireMarker:
                    stringResult = ((CharacterEnum)(_monsterAffectedIndexes[i] + 1)) + "FireMarker";
                    tempEndPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(stringResult);
                    tempPossibleEnemiesInstanceData.currentFireMarker = ReturnModifiedMarkerSensibleValue(valueCopied, tempPossibleEnemiesInstanceData.currentFireMarker);
                    finalValue = tempPossibleEnemiesInstanceData.currentFireMarker;
                    break;
                case PrimaryStat.PoisonMarker:
                    stringResult = ((CharacterEnum)(_monsterAffectedIndexes[i] + 1)) + "PoisonMarker";
                    tempEndPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(stringResult);
                    tempPossibleEnemiesInstanceData.currentPoisonMarker = ReturnModifiedMarkerSensibleValue(valueCopied, tempPossibleEnemiesInstanceData.currentPoisonMarker);
                    finalValue = tempPossibleEnemiesInstanceData.currentPoisonMarker;
                    break;
                // Ice lowers baseDefense and currentDefense by _value, the caller's rolled value,
                // while the marker grows by this target's valueCopied.
                case PrimaryStat.IceMarker:

                    stringResult = ((CharacterEnum)(_monsterAffectedIndexes[i] + 1)) + "IceMarker";
                    tempEndPoint = UtilitiesGen.EnumConverterVariant<HotSpots>(stringResult);
                    tempPossibleEnemiesInstanceData.currentIceMarker = ReturnModifiedMarkerSensibleValue(valueCopied, tempPossibleEnemiesInstanceData.currentIceMarker);
                    finalValue = tempPossibleEnemiesInstanceData.currentIceMarker;
                    if (finalValue > 0) {
                        EventManager.Invoke<ShieldState>(((CharacterEnum)(_monsterAffectedIndexes[i] + 1)).ToString() + PrimaryStat.Shield + ShieldTopics.ArmorStateChanged, ShieldState.Frozen);
                    }
                    else {
                        EventManager.Invoke<ShieldState>(((CharacterEnum)(_monsterAffectedIndexes[i] + 1)).ToString() + PrimaryStat.Shield + ShieldTopics.ArmorStateChanged, ShieldState.Normal);
                    }

                    tempPossibleEnemiesInstanceData.baseDefense -= _value;
                    tempPossibleEnemiesInstanceData.currentDefense -= _value;

                    EventManager.Invoke<Coroutine, int>(((CharacterEnum)(_monsterAffectedIndexes[i] + 1)).ToString() + PrimaryStat.Shield + PrimaryStatTopics.PrimaryStatNewValue, tempPossibleEnemiesInstanceData.currentDefense);

                    break;
                case PrimaryStat.InvulnerabilityMarker:

                    break;
                case PrimaryStat.Gold:

                    break;
                default:
                    break;
            }

            // finalValue and temp_i are captured per iteration.
            UtilitiesGen.CallMethod(0.4f, () => EventManager.Invoke<Coroutine, int>(((CharacterEnum)(_monsterAffectedIndexes[temp_i] + 1)).ToString() + _primaryStatInvolved + PrimaryStatTopics.PrimaryStatNewValue, finalValue));

            // Captures the ending chosen for this target before the next iteration overwrites the
            // shared field.
            tempGeneral.Add(new GenerateEffect(_effectPath, GetGraphicEffect(_effect), startingPoint, tempEndPoint, currentEffectGeneralEnding, 0.6f));
        }
        // Played one after another in the same frame, none awaited.
        for (int i = 0; i < tempGeneral.Count; i++) {
            EventManager.Invoke<Coroutine, GenerateEffect[]>(EffectTopics.PlayEffectRequest, new GenerateEffect[] { tempGeneral[i] });
        }
    }

    /// <summary>
    /// Applies a change to a marker. A negative change subtracts and floors at 0. A positive change
    /// with a resistance adds only the excess over that equipment buff; with DefenseFromIce the
    /// result is instead that excess alone, floored at 0. Without resistance the change is added as
    /// is. Examples: current 2 with -5 gives 0; current 2, +3, fire resistance 1 gives 4; current
    /// 2, +3, ice resistance 1 gives 2.
    /// </summary>
    int ReturnModifiedMarkerSensibleValue(int _incrementalValue, int _currentValue, BuffEquipmentCard _resistance = BuffEquipmentCard.None) {
        if (_incrementalValue < 0) {
            if (_currentValue + _incrementalValue < 0) {
                _currentValue = 0;
            }
            else {
                _currentValue += _incrementalValue;
            }
        }
        else if (_resistance != BuffEquipmentCard.None) {
            // The resistance buff must exist in EquipmentBuffs, or Array.Find returns null and
            // .Value throws.
            int tempDef = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName == _resistance).Value;
            if (_incrementalValue - tempDef > 0) {
                _currentValue += _incrementalValue - tempDef;
            }
            if (_resistance == BuffEquipmentCard.DefenseFromIce) {
                if (tempDef > _incrementalValue) {
                    _currentValue = 0;
                }
                else {
                    _currentValue = _incrementalValue - tempDef;
                }
            }
        }
        else {

            _currentValue += _incrementalValue;
        }
        return _currentValue;
    }

    /// <summary>
    /// Turns an attack value into a life change after defense: a positive remainder is negated and
    /// anything else becomes 0, so the result is never positive. Examples: 5 against 2 gives -3; 2
    /// against 3 gives 0.
    /// </summary>
    int ReturnValueMitigatedByDefense(int _originalValue, int _defense) {
        _originalValue -= _defense;
        if (_originalValue > 0) {
            _originalValue = -_originalValue;
        }
        else {
            _originalValue = 0;
        }
        return _originalValue;
    }


    /// <summary>
    /// Adds a change and clamps the result between _minValue and _capValue, testing the cap first.
    /// Examples: 8 + 5 with cap 10 gives 10; 2 - 5 gives 0.
    /// </summary>
    int ReturnModifiedSensibleValue(int _incrementalValue, int _capValue, int _currentValue, int _minValue = 0) {
        if (_capValue <= _currentValue + _incrementalValue) {
            _currentValue = _capValue;
        }
        else if (_currentValue + _incrementalValue < _minValue) {
            _currentValue = _minValue;
        }
        else {
            _currentValue += _incrementalValue;
        }
        return _currentValue;
    }

    /// <summary>
    /// True when any monster is not flagged dead; an empty list gives false.
    /// </summary>
    bool IsAtLeastOneEnemyAlive() {
        foreach (var monster in dungeonGameData.LevelMonsters) {
            if (!monster.possibleEnemiesInstanceData.isDead) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Deals the left, mid and right enemy cards in order, each waiting for its deploy time before
    /// the next starts.
    /// </summary>
    IEnumerator CallingEnemiesNewLevelCO() {
        yield return StartCoroutine(TakeAEnemyCard(CharacterEnum.LeftEnemy, 0));
        yield return StartCoroutine(TakeAEnemyCard(CharacterEnum.MidEnemy, 1));
        yield return StartCoroutine(TakeAEnemyCard(CharacterEnum.RightEnemy, 2));

    }

    /// <summary>
    /// Deals one enemy card to its slot and initializes its widgets: life shown at maxHealth,
    /// shield reset to baseDefense and every marker at 0. For monsters with ability cards it then
    /// instantiates one card per distinct ability name in the pattern under the enemy card's
    /// parent, each with its own dissolve material starting at _ClipAmount 0.
    /// </summary>
    IEnumerator TakeAEnemyCard(CharacterEnum _character, int _cardIndexToChoose) {
        // Counted even when a conversion below fails.
        cardIndex++;
        if (!UtilitiesGen.EnumConversionIsPossible(_character, HotSpots.LeftEnemy)) {
            Debug.LogError("An issue converting a built string in TakeAEnemyCard Method\n");
        }
        else {
            HotSpots enemyDeckSlot = UtilitiesGen.EnumConverter(_character, HotSpots.EnemyDeck);
            // Card instance for LevelMonsters entry _cardIndexToChoose.
            GameObject cardToDeploy = EventManager.Invoke<GameObject, PossibleEnemiesInstanceData, DungeonName>(CharacterTypeEnum.Enemy.ToString() + DeckTopics.CardInstanceRequest, dungeonGameData.LevelMonsters[_cardIndexToChoose].possibleEnemiesInstanceData, dungeonGameData.DungeonInstanceData.currentDungeon);
            if (cardIndex > 6) {
                EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, UtilitiesGen.EnumConverterVariant<AudioClipName>("CardDown"));
            }
            EventManager.Invoke<Coroutine, GameObject, HotSpots, HotSpots, float>(EffectTopics.DeployCardRequest, cardToDeploy, HotSpots.EnemyDeck, enemyDeckSlot, ConstantValues.DEPLOYCARDSPEED);
            if (!UtilitiesGen.EnumConversionIsPossible(_character, SlotEnum.None)) {
                Debug.LogError("An issue converting a built string in TakeAEnemyCard Method\n");
            }
            else {
                SlotEnum slotDestination = UtilitiesGen.EnumConverter(_character, SlotEnum.None);

                EventManager.Invoke(_character.ToString() + PrimaryStat.Life + PrimaryStatTopics.PrimaryStatInitialization);
                EventManager.Invoke<Coroutine, Visibility>(_character.ToString() + PrimaryStat.Life + PrimaryStatTopics.PrimaryStatVisibility, Visibility.On);
                EventManager.Invoke<ShieldState>(_character.ToString() + PrimaryStat.Shield + ShieldTopics.ArmorStateChanged, ShieldState.Normal);
                // The life widget is set from maxHealth, not currentHealth.
                EventManager.Invoke<Coroutine, int>(_character.ToString() + PrimaryStat.Life + PrimaryStatTopics.PrimaryStatNewValue, dungeonGameData.LevelMonsters[_cardIndexToChoose].possibleEnemiesInstanceData.maxHealth);
                EventManager.Invoke<Coroutine, Visibility>(_character.ToString() + PrimaryStat.Shield + PrimaryStatTopics.PrimaryStatVisibility, Visibility.On);
                EventManager.Invoke<int>(_character.ToString() + PrimaryStat.Shield + ShieldTopics.ReinitializeShieldValue, dungeonGameData.LevelMonsters[_cardIndexToChoose].possibleEnemiesInstanceData.baseDefense);
                EventManager.Invoke<Coroutine, int>(_character.ToString() + PrimaryStat.FireMarker + PrimaryStatTopics.PrimaryStatNewValue, 0);
                EventManager.Invoke<Coroutine, int>(_character.ToString() + PrimaryStat.PoisonMarker + PrimaryStatTopics.PrimaryStatNewValue, 0);
                EventManager.Invoke<Coroutine, int>(_character.ToString() + PrimaryStat.IceMarker + PrimaryStatTopics.PrimaryStatNewValue, 0);
                EventManager.Invoke<Coroutine, int>(_character.ToString() + PrimaryStat.InvulnerabilityMarker + PrimaryStatTopics.PrimaryStatNewValue, 0);
                // Waits for the deploy before the slot takes the card.
                yield return new WaitForSeconds(ConstantValues.DEPLOYCARDSPEED);
                EventManager.Invoke<GameObject>(slotDestination.ToString() + SlotTopics.SlotInitialization, cardToDeploy);

                #region Serialization

                Transform cardTrans = cardToDeploy.transform;
                if (!UtilitiesGen.EnumConversionIsPossible(dungeonGameData.LevelMonsters[_cardIndexToChoose].enemyName, MonsterCardEnum.Bats)) {//Not a Monster
                }
                else {

                    for (int j = 0; j < dungeonGameData.LevelMonsters[_cardIndexToChoose].pattern.Length; j++) {

                        bool areEqual = false;
                        // Looks back for an earlier step with the same ability name and reuses its
                        // card instance. Example: pattern A, B, A, A, B creates two cards, one for
                        // A and one for B.
                        for (int z = j - 1; z >= 0; z--) {
                            if (dungeonGameData.LevelMonsters[_cardIndexToChoose].pattern[j].abilityName == (dungeonGameData.LevelMonsters[_cardIndexToChoose].pattern[z].abilityName)) {
                                areEqual = true;
                                dungeonGameData.LevelMonsters[_cardIndexToChoose].pattern[j].cardInstance = dungeonGameData.LevelMonsters[_cardIndexToChoose].pattern[z].cardInstance;
                                break;
                            }
                        }

                        if (areEqual) {
                            continue;
                        }
                        // Replaces the prefab reference with a new instance under the enemy card's
                        // parent, drawn on top of its siblings.
                        dungeonGameData.LevelMonsters[_cardIndexToChoose].pattern[j].cardInstance = GameObject.Instantiate(dungeonGameData.LevelMonsters[_cardIndexToChoose].pattern[j].cardInstance, cardTrans.parent);
                        Transform secondCardTrans = dungeonGameData.LevelMonsters[_cardIndexToChoose].pattern[j].cardInstance.transform;


                        secondCardTrans.SetAsLastSibling();
                        // Matches the enemy card's size and scale and centers the ability card on
                        // the parent.
                        dungeonGameData.LevelMonsters[_cardIndexToChoose].pattern[j].cardInstance.GetComponent<RectTransform>().sizeDelta = cardToDeploy.GetComponent<RectTransform>().sizeDelta;
                        dungeonGameData.LevelMonsters[_cardIndexToChoose].pattern[j].cardInstance.transform.localScale = cardToDeploy.transform.localScale;
                        dungeonGameData.LevelMonsters[_cardIndexToChoose].pattern[j].cardInstance.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

                        EnemyAbilityCard tempComponent = dungeonGameData.LevelMonsters[_cardIndexToChoose].pattern[j].cardInstance.GetComponent<EnemyAbilityCard>();
                        // new Material copies the slot's ability material, so each card's dissolve
                        // value changes only its own material.
                        tempComponent.commonData.background.material = new Material(EventManager.Invoke<Material>(((SlotEnum)_cardIndexToChoose).ToString() + SlotTopics.AbilityMaterialRequest));
                        // Starts at 0, the value FadeInCardCO raises from.
                        tempComponent.commonData.background.material.SetFloat("_ClipAmount", 0);
                        tempComponent.commonData.background.material.SetTexture("_Sprite", tempComponent.commonData.background.sprite.texture);

                    }
                }

                #endregion
            }
        }
    }

    /// <summary>
    /// Deals deck entry _cardIndexToChoose to the given hotspot: the deck counter rises, the card
    /// is instantiated and appended to the table list, buffed values show on its top effects, and
    /// the slot is filled once the deploy time has passed. The table list must hold exactly
    /// _cardIndexToChoose cards before the call, so the new card lands at that index.
    /// </summary>
    IEnumerator TakeAPlayerCard(HotSpots _targetPoint, int _cardIndexToChoose) {
        cardIndex++;
        EventManager.Invoke(DeckCounterTopics.IncreaseCounter);

        PlayerAbilityDungeonData tempCardData = dungeonGameData.PlayerDeck[_cardIndexToChoose];

        GameObject abilityCardInstance = EventManager.Invoke<GameObject, AbilityCardEnum>(CharacterTypeEnum.Player.ToString() + DeckTopics.CardInstanceRequest, tempCardData.abilityCardInstanceData.AbilityCardEnum);
        // Appended, so table index and deck index stay aligned.
        playerOnTableCards.Add(abilityCardInstance);

        yield return new WaitForSeconds(0.005f);
        PlayerAbilityCard temporaryAbilityCard = abilityCardInstance.GetComponent<PlayerAbilityCard>();

        List<AbilityAndTrapClass.LogicAndGraphicAbilityTrap> tempGraphicEffects = temporaryAbilityCard.effectsData.top;
        for (int i = 0; i < tempGraphicEffects.Count; i++) {
            string effectName = tempGraphicEffects[i].logic.effect.ToString();
            if (effectName.Contains("AOE")) {
                effectName = effectName.Replace("AOE", string.Empty);
            }
            // Same buff display as in the opening deal: the AOE suffix is removed and only valid
            // damage buffs change the text.
            SecondaryStat tempBuff = Array.Find(EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentBuffs, stat => stat.statName.Equals(UtilitiesGen.EnumConverterVariant<BuffEquipmentCard>(effectName)));
            if (StatIsValid(tempBuff)) {
                tempGraphicEffects[i].graphic.text.text = (tempGraphicEffects[i].logic.values[0] + tempBuff.Value).ToString();
                if (tempGraphicEffects[i].logic.values.Count > 1) {
                    tempGraphicEffects[i].graphic.text.text += "-" + (tempGraphicEffects[i].logic.values[1] + tempBuff.Value).ToString();
                }

                tempGraphicEffects[i].graphic.text.color = Color.green;
            }

        }
        if (cardIndex > 6) {
            string soundName = "Card";
            if (UnityEngine.Random.Range(0, 2) == 0) {
                soundName = soundName + "Down";
            }
            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, UtilitiesGen.EnumConverterVariant<AudioClipName>(soundName));
        }
        // Not awaited; the delayed initialization below waits the same deploy time.
        EventManager.Invoke<Coroutine, GameObject, HotSpots, HotSpots, float>(EffectTopics.DeployCardRequest, abilityCardInstance, HotSpots.PlayerDeck, _targetPoint, ConstantValues.DEPLOYCARDSPEED);
        yield return StartCoroutine(DelayPlayerCardInitialization(_cardIndexToChoose));

    }

    /// <summary>
    /// Accepts only a present, nonzero Physic, Magic, Poison, Fire or Ice buff; defense and
    /// resistance buffs never change a card's shown numbers.
    /// </summary>
    bool StatIsValid(SecondaryStat _stat) {
        return _stat != null && _stat.Value != 0 && (_stat.statName == BuffEquipmentCard.Physic || _stat.statName == BuffEquipmentCard.Magic || _stat.statName == BuffEquipmentCard.Poison || _stat.statName == BuffEquipmentCard.Fire || _stat.statName == BuffEquipmentCard.Ice);
    }

    /// <summary>
    /// Fills the player slot at table index _cardIndex after the deploy time, then sets its outline
    /// from the deck entry at that index after another deploy time. A failed slot conversion is
    /// logged, but the conversion still runs.
    /// </summary>
    IEnumerator DelayPlayerCardInitialization(int _cardIndex) {
        PlayerSlotEnum playerSlot = (PlayerSlotEnum)_cardIndex;
        if (!UtilitiesGen.EnumConversionIsPossible(playerSlot, SlotEnum.None)) {
            Debug.LogError("There is an issue converting from playerSlotEnum to SlotEnum in DelayPlayerCardInitialization\n");
        }
        SlotEnum slot = UtilitiesGen.EnumConverter(playerSlot, SlotEnum.None);
        yield return new WaitForSeconds(ConstantValues.DEPLOYCARDSPEED);

        // Reads the table card at the same index as the deck entry.
        EventManager.Invoke<GameObject>(slot.ToString() + SlotTopics.SlotInitialization, playerOnTableCards[_cardIndex]);

        // The deck entry is read when the delayed callback runs, not when it is scheduled.
        UtilitiesGen.CallMethod(ConstantValues.DEPLOYCARDSPEED, () => EventManager.Invoke<AbilityCardEnum>(slot.ToString() + DungeonGameAbilityOutlineTopics.OutlineInitialization, dungeonGameData.PlayerDeck[_cardIndex].abilityCardInstanceData.AbilityCardEnum));
    }

    /// <summary>
    /// Moves a played card to the discard pile and shifts the table. When only the three table
    /// cards remain in PlayerDeck, the shuffled discards are first appended. The played card leaves
    /// both the deck and the table list, the remaining table cards slide into place, and
    /// TakeAPlayerCard deals deck entry 2 to the right slot. Example: deck A, B, C, D with B played
    /// gives A, C, D; C slides to mid and D is dealt right. PlayerDeck must still hold three
    /// entries after the removal.
    /// </summary>
    IEnumerator PlaceCardAtTheDeckEnd(int _indexCardToRemove) {
        if (dungeonGameData.PlayerDeck.Count == 3) {
            // Shuffled before being appended, so the refill returns in random order.
            usedCards = UtilitiesGen.Shuffle(usedCards);

            // Appended after the three table cards, as UtilitiesGen.DeepClone of the discard list.
            dungeonGameData.PlayerDeck.AddRange(UtilitiesGen.DeepClone(usedCards));

            usedCards.Clear();
            usedCards.TrimExcess();
        }
        PlayerAbilityDungeonData cardToRemove = dungeonGameData.PlayerDeck[_indexCardToRemove];
        dungeonGameData.PlayerDeck.RemoveAt(_indexCardToRemove);
        // Removed at the same index as the deck entry, keeping both lists aligned.
        playerOnTableCards.RemoveAt(_indexCardToRemove);
        usedCards.Add(cardToRemove);
        // Only when the left card was played does the old mid card slide to the left slot and get
        // reinitialized there.
        if (_indexCardToRemove == 0) {
            // DOTween moves only the x position to the slot hotspot over the deploy time, with an
            // ease-in-out sine curve.
            playerOnTableCards[0].transform.DOMoveX(EventManager.Invoke<Vector3, HotSpots>(EffectTopics.HotspotPositionRequest, HotSpots.LeftPlayer).x, ConstantValues.DEPLOYCARDSPEED, false).SetEase(Ease.InOutSine);

            StartCoroutine(DelayPlayerCardInitialization(0));
        }


        // Table index 1 always moves to the mid slot: it holds the old right card after a left or
        // mid play, and the old mid card after a right play.
        playerOnTableCards[1].transform.DOMoveX(EventManager.Invoke<Vector3, HotSpots>(EffectTopics.HotspotPositionRequest, HotSpots.MidPlayer).x, ConstantValues.DEPLOYCARDSPEED, false).SetEase(Ease.InOutSine);

        StartCoroutine(DelayPlayerCardInitialization(1));

        // Waits for the replacement card to be dealt.
        yield return StartCoroutine(TakeAPlayerCard(HotSpots.RightPlayer, 2));
    }
}
