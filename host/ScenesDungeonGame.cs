/*
 * Builds the dungeon-run scene in code: a camera and one UI canvas, then objects for the board,
 * stats, chests, windows, map and engine. Most board elements are one GameObject per enum value,
 * pairing a repo component with a manager component that is handed its enum value and repo through
 * Set. Most of these loops skip their None member, so a new enum value gets a matching object here
 * with no other edit. The two decks go through the shared Deck helper, and windows that open on
 * demand start hidden through Hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Build index 8 ("DungeonGame_16x9"): one dungeon run. The board (hotspots, decks, the six
        /// card slots, the three hand outlines and five drop zones), the stats and markers, the
        /// chests and loot, the parchments, the map, and the turn engine last.
        /// </summary>
        static void DungeonGame()
        {
            MainCamera();
            GameObject canvas = Canvas();
            UiRepo(canvas);
            canvas.AddComponent<ManagerDungeonGameUi>();
            SwitchSceneSmooth(canvas);
            // One object per CanvasGroupName value, with no None skip. Each gets a CanvasGroup and
            // a visibility manager told which name it serves.
            foreach (CanvasGroupName name in Enum.GetValues(typeof(CanvasGroupName)))
            {
                GameObject group = Obj(name.ToString(), canvas);
                group.AddComponent<CanvasGroup>();
                Set(group.AddComponent<CanvasGroupVisibilityManager>(), "canvasGroupName", name);
            }
            HotspotsManager hotspots = Add<HotspotsManager>("Hotspots");
            Array spots = Enum.GetValues(typeof(HotSpots));
            // The array is one shorter than the enum because None is left out, so this holds only
            // while HotSpots has exactly one None. With five values, None among them, the array
            // has four entries, filled at indexes 0 to 3.
            hotspots.hotSpots = new HotSpot[spots.Length - 1];
            int spot = 0;
            foreach (HotSpots name in spots)
            {
                if (name != HotSpots.None)
                {
                    // This line and the next write the same index because spot advances only after
                    // the name is stored. Moving the increment up to this line would set the name
                    // on an entry not yet created.
                    hotspots.hotSpots[spot] = Add<HotSpot>(name.ToString(), hotspots.gameObject);
                    hotspots.hotSpots[spot++].hotspotName = name;
                }
            }
            // The card-effects repo and its manager share one object, and that manager is what
            // SceneData receives.
            SceneData(Add<RepoDungeonGameCardEffects>("CardEffects").gameObject.AddComponent<ManagerDungeonGameCardEffects>());
            Add<ManagerDungeonGame_FeedbackAOE>("FeedbackAOE");
            // The floating number prefab: its text and canvas group.
            RepoDungeonGameFloatingFeedback floating = Add<RepoDungeonGameFloatingFeedback>("FloatingFeedback", canvas);
            // The prefab root holds the instance data and its canvas group, and the Value text is
            // its child, so each spawned floating number carries its own text.
            floating.floatingPrefab = UnityEngine.StandIn.Engine.CreateAsset("Floating Text");
            FloatingTextInstanceData text = floating.floatingPrefab.AddComponent<FloatingTextInstanceData>();
            text.canvasGroup = floating.floatingPrefab.AddComponent<CanvasGroup>();
            text.value = Add<Text>("Value", floating.floatingPrefab);
            floating.gameObject.AddComponent<ManagerDungeonGameFloatingFeedback>();
            Add<DamageEffectManager>("DamageEffect");
            Pair<EffectsRepo, EffectsManager>("Effects", canvas);
            // The player tracks nine stats, including energy, mana and gold. Every other character
            // gets the six in enemyStats.
            PrimaryStat[] playerStats = { PrimaryStat.Life, PrimaryStat.Energy, PrimaryStat.Mana, PrimaryStat.Shield, PrimaryStat.FireMarker, PrimaryStat.PoisonMarker, PrimaryStat.IceMarker, PrimaryStat.InvulnerabilityMarker, PrimaryStat.Gold };
            PrimaryStat[] enemyStats = { PrimaryStat.Life, PrimaryStat.Shield, PrimaryStat.FireMarker, PrimaryStat.PoisonMarker, PrimaryStat.IceMarker, PrimaryStat.InvulnerabilityMarker };
            foreach (CharacterEnum character in Enum.GetValues(typeof(CharacterEnum)))
            {
                if (character == CharacterEnum.None)
                {
                    continue;
                }
                // Player takes the longer list, and any other non-None CharacterEnum value is
                // treated as an enemy.
                foreach (PrimaryStat stat in character == CharacterEnum.Player ? playerStats : enemyStats)
                {
                    // Names join the two enum names, so Player with Life gives PlayerLife. The
                    // split below relies on PrimaryStat order: Shield and every value ordered at
                    // or after FireMarker get the animator, and the rest get the container.
                    // Reordering that enum changes which component a stat gets.
                    GameObject go = Obj(character.ToString() + stat, canvas);
                    // Life, energy and mana are gauges; the shield, the markers and the gold are numbers.
                    if (stat == PrimaryStat.Shield || stat >= PrimaryStat.FireMarker)
                    {
                        go.AddComponent<RepoDungeonGamePrimaryPlusAnimator>();
                    }
                    else
                    {
                        go.AddComponent<RepoDungeonGameContainerStat>();
                    }
                    ManagerDungeonGamePrimaryStat manager = go.AddComponent<ManagerDungeonGamePrimaryStat>();
                    Set(manager, "characterEnum", character);
                    Set(manager, "primaryStat", stat);
                }
            }

            // Both decks use the same manager through Deck. The enemy deck uses its own repo type,
            // and each manager is told its side.
            Deck<RepoDungeonGameDeck>("PlayerDeck", canvas, CharacterTypeEnum.Player);
            Deck<RepoDungeonGameEnemyDeck>("EnemyDeck", canvas, CharacterTypeEnum.Enemy);
            foreach (SlotEnum slot in Enum.GetValues(typeof(SlotEnum)))
            {
                if (slot == SlotEnum.None)
                {
                    continue;
                }
                // The slot is child 0 of its place; a card placed there becomes child 1.
                GameObject place = Obj(slot.ToString(), canvas);
                // The repo and manager sit on the Slot child, not on the place object named after
                // the slot.
                GameObject go = Obj("Slot", place);
                // Slot values ordered before LeftPlayer get the enemy repo, held in the same
                // RepoDungeonGameSlot variable, and the manager is given whichever repo was made.
                RepoDungeonGameSlot repo = slot < SlotEnum.LeftPlayer ? go.AddComponent<RepoDungeonGameEnemySlot>() : go.AddComponent<RepoDungeonGameSlot>();
                ManagerDungeonGameSlot manager = go.AddComponent<ManagerDungeonGameSlot>();
                Set(manager, "repoDungeonGameSlot", repo);
                Set(manager, "slotEnum", slot);
            }
            GameObject hand = Obj("Hand", canvas);
            foreach (PlayerSlotEnum slot in Enum.GetValues(typeof(PlayerSlotEnum)))
            {
                if (slot == PlayerSlotEnum.None)
                {
                    continue;
                }
                // Each hand card has an image and an outline repo. Its Outline child holds the
                // Animator and canvas group, and the manager receives the repo, the slot value and
                // that child.
                GameObject card = Obj(slot.ToString(), hand);
                card.AddComponent<Image>();
                RepoDungeonGameAbilityOutline repo = card.AddComponent<RepoDungeonGameAbilityOutline>();
                GameObject outline = Obj("Outline", card);
                outline.AddComponent<Animator>();
                outline.AddComponent<CanvasGroup>();
                ManagerDungeonGameAbilityOutline manager = card.AddComponent<ManagerDungeonGameAbilityOutline>();
                Set(manager, "repoDungeonGameAbilityOutline", repo);
                Set(manager, "playerSlotEnum", slot);
                Set(manager, "outline", outline);
            }
            GameObject drag = Obj("CardDrag", canvas);
            // The drag manager's outlineDrag is given a length of three here.
            SetLength(drag.AddComponent<ManagerDungeonGameCardDrag>(), "outlineDrag", 3);
            foreach (PossibleDropZone zone in Enum.GetValues(typeof(PossibleDropZone)))
            {
                if (zone == PossibleDropZone.None)
                {
                    continue;
                }
                // The name is DropZone followed by the zone value's name. Each manager gets its
                // repo and the zone type it stands for.
                GameObject go = Obj("DropZone" + zone, canvas);
                RepoDungeonGameFingerHoverOutline repo = go.AddComponent<RepoDungeonGameFingerHoverOutline>();
                ManagerDungeonGameFingerHoverOutline manager = go.AddComponent<ManagerDungeonGameFingerHoverOutline>();
                Set(manager, "repoDungeonGameFingerHoverOutline", repo);
                Set(manager, "possibleDropZoneType", zone);
            }
            GameObject marker = Obj("RoomMarker", canvas);
            // Repo and manager share the marker object. The next line reads the manager back with
            // GetComponent, so it must come after this one, and it sets the manager to update on
            // RoomNumberChanged.
            Set(marker.AddComponent<ManagerDungeonGameMarker>(), "repoDungeonGameMarker", marker.AddComponent<RepoDungeonGameMarker>());
            Set(marker.GetComponent<ManagerDungeonGameMarker>(), "textTypeUpdate", DungeonGameTopics.RoomNumberChanged);
            foreach (BuffEquipmentCard buff in Enum.GetValues(typeof(BuffEquipmentCard)))
            {
                if (buff == BuffEquipmentCard.None)
                {
                    continue;
                }
                // One secondary stat object per BuffEquipmentCard value except None, each manager
                // given its own repo and its buff.
                GameObject go = Obj("SecondaryStat" + buff, canvas);
                ManagerDungeonGameSecondaryStat manager = go.AddComponent<ManagerDungeonGameSecondaryStat>();
                Set(manager, "repoDungeonGameSecondaryStat", go.AddComponent<RepoDungeonGameSecondaryStat>());
                Set(manager, "buffType", buff);
            }
            Add<ManagerDungeonGamePlayerPanel>("PlayerPanel", canvas);
            Add<ManagerDungeonGamePlayerExperience>("PlayerExperience", canvas);
            foreach (RarityCard rarity in Enum.GetValues(typeof(RarityCard)))
            {
                if (rarity == RarityCard.None)
                {
                    continue;
                }
                GameObject go = Obj(rarity + "Chest", canvas);
                go.AddComponent<RepoDungeonGameChest>();
                // Each chest is named after its rarity followed by Chest. Each manager gets fresh
                // chest data whose type is that rarity.
                go.AddComponent<ManagerDungeonGameChest>().chestData = new ChestDungeonGameData { chestType = rarity };
            }
            // The level exit, the loot window and the loss screen start hidden; the exit's buttons and
            // the chest animation lie inside their canvas groups.
            RepoDungeonGameLevelExit exit = Add<RepoDungeonGameLevelExit>("LevelExit", canvas);
            exit.canvasGroup = Hidden(exit.gameObject);
            exit.gameObject.AddComponent<ManagerDungeonGameLevelExit>();
            RepoDungeonGameLootShower lootShower = Add<RepoDungeonGameLootShower>("LootShower", canvas);
            lootShower.canvasGroup = Hidden(lootShower.gameObject);
            lootShower.gameObject.AddComponent<ManagerDungeonGameLootShower>();
            // ChestAnimation is a child of LootShower, so the loot window's hidden group also
            // hides it and blocks its clicks.
            ChestAnimationManager chests = Add<ChestAnimationManager>("ChestAnimation", lootShower.gameObject);
            chests.cardGlow = Add<Image>("cardGlow", chests.gameObject).gameObject;
            // Both arrays have four entries: white, blue, a purple mix and yellow for the colors.
            // All four clips are the same Loot clip.
            chests.rarityColors = new[] { Color.white, Color.blue, new Color(0.6f, 0.2f, 0.8f, 1f), Color.yellow };
            chests.rarityAudioClips = new[] { AudioClipName.Loot, AudioClipName.Loot, AudioClipName.Loot, AudioClipName.Loot };
            chests.gameObject.AddComponent<ChestAnimationEvents>();
            GameObject beta = Obj("Beta", canvas);
            beta.AddComponent<CanvasGroup>();
            beta.AddComponent<Button>();
            beta.AddComponent<BetaManager>();
            Add<RepoDungeonGame_DungeonEliteCardUnlock>("EliteCardUnlock", canvas).gameObject.AddComponent<ManagerDungeonGame_DungeonEliteCardUnlock>();
            // The CanvasGroup and the slides manager end up on the same BossSlides object, reached
            // through the added group's gameObject. This group is not hidden here.
            Obj("BossSlides", canvas).AddComponent<CanvasGroup>().gameObject.AddComponent<ManagerDungeonGame_BossSlides>();
            GameObject gameover = Obj("Gameover", canvas);
            ManagerDungeonGameGameover loss = gameover.AddComponent<ManagerDungeonGameGameover>();
            RepoDungeonGameGameover lossRepo = gameover.AddComponent<RepoDungeonGameGameover>();
            // The loss screen has two groups, one on Gameover and one on its canvasGroupLoss
            // child, and both start hidden. The manager then gets the repo and is set to return to
            // the Inn scene.
            lossRepo.mainCanvasGroup = Hidden(gameover);
            lossRepo.canvasGroupLoss = Hidden(Obj("canvasGroupLoss", gameover));
            Set(loss, "repoDungeonGameGameover", lossRepo);
            Set(loss, "whereToSwitch", SceneName.Inn);
            Add<RepoDungeonGameGiveUp>("GiveUp", canvas).gameObject.AddComponent<ManagerDungeonGameGiveUp>();
            Add<RepoDungeonGameMuteSound>("MuteSound", canvas).gameObject.AddComponent<ManagerDungeonGameMuteSound>();
            Add<RepoDungeonGameSkipAbility>("SkipAbility", canvas).gameObject.AddComponent<ManagerDungeonGameSkipAbility>();
            // Unlike most enum loops here, this one has no None check, so every ParchmentType
            // value gets an object named after the value followed by Parchment.
            foreach (ParchmentType type in Enum.GetValues(typeof(ParchmentType)))
            {
                GameObject go = Obj(type + "Parchment", canvas);
                ManagerDungeonGameScroll manager = go.AddComponent<ManagerDungeonGameScroll>();
                Set(manager, "repoDungeonGameScroll", go.AddComponent<RepoDungeonGameScroll>());
                Set(manager, "parchmentType", type);
            }
            // The map's prefabs: a row (vertical layout), a room point and a link (image and canvas
            // group each), a sprite per NodeType, and the points panel with its horizontal layout.
            RepoDungeonGameMap map = Add<RepoDungeonGameMap>("Map", canvas);
            // The map starts hidden, as does the full-screen overlay whose tap closes it.
            map.canvasGroup = Hidden(map.gameObject);
            // Each CreateAsset call gives a named prefab object that the map repo keeps, carrying
            // only the layout, image or canvas group components added here.
            map.verticalRowPrefab = UnityEngine.StandIn.Engine.CreateAsset("Map Row");
            map.verticalRowPrefab.AddComponent<VerticalLayoutGroup>();
            map.mapPointPrefab = UnityEngine.StandIn.Engine.CreateAsset("Map Point");
            map.mapPointPrefab.AddComponent<Image>();
            map.mapPointPrefab.AddComponent<CanvasGroup>();
            map.mapPointLinkPrefab = UnityEngine.StandIn.Engine.CreateAsset("Map Link");
            map.mapPointLinkPrefab.AddComponent<Image>();
            map.mapPointLinkPrefab.AddComponent<CanvasGroup>();
            // The array is sized to all NodeType values with nothing skipped, and every entry
            // starts null.
            map.roomTypes = new Sprite[Enum.GetValues(typeof(NodeType)).Length];
            // MapPoints is a child of Map, so the map's hidden group covers it.
            map.mapPointsPanel = Obj("MapPoints", map.gameObject);
            map.mapPointsPanel.AddComponent<HorizontalLayoutGroup>();
            map.gameObject.AddComponent<ManagerDungeonGameMap>();
            Add<ShowMapRepo>("ShowMap", canvas).gameObject.AddComponent<ShowMapManager>();
            RepoDungeonGameResume resume = Add<RepoDungeonGameResume>("Resume", canvas);
            // The hitbox Button sits on the same object as the hidden group, so it takes no clicks
            // until that group blocks raycasts and is interactable again.
            resume.canvasGroup = Hidden(resume.gameObject);
            resume.resumeHitbox = resume.gameObject.AddComponent<Button>();
            resume.gameObject.AddComponent<ManagerDungeonGameResume>();
            Add<RepoDungeonGame_Room>("Room", canvas).gameObject.AddComponent<ManagerDungeonGame_Room>();
            Add<ManagerDungeonGame_DeckCounter>("DeckCounter", canvas);
            GameObject environment = Obj("Environment");
            // The environment array is one shorter than DungeonName, and its entries start null.
            environment.AddComponent<RepoDungeonGameEnvironment>().dungeonsEnvironment = new GameObject[Enum.GetValues(typeof(DungeonName)).Length - 1];
            environment.AddComponent<ManagerDungeonGameEnvironment>();
            Add<ManagerDungeonGame_Audio>("Audio");
            // Like the card-effects manager, the generator is handed to SceneData.
            SceneData(Add<DungeonGenerator>("DungeonGenerator"));
            Slides(canvas, CandidateScene.DungeonGame);
            Set(Add<ParticleVisibilityManager>("Particles"), "particleName", ParticleName.DungeonGame);
            Obj("RectMask", canvas).AddComponent<RectMask2D>().gameObject.AddComponent<RectMaskManager>();
            Escape(SceneName.DungeonGame);
            Add<ManagerDungeonGameAdventure>("Adventure");
        }

        /// <summary>
        /// A deck of one side with its own repo.
        /// </summary>
        static void Deck<T>(string _name, GameObject _parent, CharacterTypeEnum _character) where T : RepoDungeonGameDeck
        {
            // T only fixes the repo component's type. Both decks share ManagerDungeonGameDeck,
            // which takes the repo as a RepoDungeonGameDeck, hence the constraint. Both decks use
            // a cardScale of 1.
            GameObject go = Obj(_name, _parent);
            T repo = go.AddComponent<T>();
            ManagerDungeonGameDeck manager = go.AddComponent<ManagerDungeonGameDeck>();
            Set(manager, "repoDungeonGameDeck", repo);
            Set(manager, "characterTypeEnum", _character);
            Set(manager, "cardScale", 1f);
        }
    }
}
