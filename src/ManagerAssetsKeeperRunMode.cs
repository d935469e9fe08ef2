/*
 * Answers request-style event topics with data held in the serialized prefabAssets asset: card
 * prefabs, enemy stats, dissolve sprites, effect logic, dungeon assets, loot tables and an
 * experience curve. AddEvents declares each topic as a function topic with its return and
 * parameter types, and AddListeners attaches a lambda per topic that computes the reply. Most
 * lookups either search every dungeon entry in array order or first pick one dungeon entry by name
 * and then search its databases; player abilities and talents come from playerScriptables instead.
 * Two listeners call back through the event manager: the owned-equipment listener asks for the
 * player economy, and the all-owned listener invokes the owned-equipment topic four times.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Package.EventManager;
using UnityEngine;


public class ManagerAssetsKeeperRunMode : ManagerBaseClass
{
    #region Variables

    public static bool isSwitchingScene;
    /// <summary>
    /// Every listener reads from this asset, so it must be assigned before any request topic is
    /// invoked.
    /// </summary>
    [SerializeField] private PrefabAssets prefabAssets;

    #endregion

    #region EventManager Important functions

    /// <summary>
    /// Each AddListener call here must use the same type arguments as its topic's AddEvent call in
    /// AddEvents.
    /// </summary>
    protected override void AddListeners()
    {
        // Generic lookup keyed on the runtime type of the Enum argument. Dungeon card kinds are
        // searched dungeon by dungeon, and the first dungeon with a match wins. Ability and talent
        // enums fall through every branch of the loop and are resolved once afterwards from the
        // player databases. A null argument or any other enum type returns null.
        EventManager.AddListener<GameObject,Enum>(Topic.CardPrefabRequest, 
        _cardToEvaluate =>
        {
            // Because the array is walked in order, an enum value present in several dungeons
            // resolves to the prefab from the lowest-index dungeon.
            foreach (var dungeonElement in prefabAssets.dungeonScriptableElement)
            {
                if (_cardToEvaluate is EquipmentCardEnum)
                {
                    EquipmentCardEnum cardTypeFound = (EquipmentCardEnum) _cardToEvaluate;
                    // Array.Find returns null when no entry matches, so a miss here only moves on
                    // to the next dungeon.
                    var cardFound = Array.Find(dungeonElement.equipmentCardAssetsDatabase.equipmentCardPrefab,
                        x => x.equipmentCardEnum.Equals(cardTypeFound));
                    if (cardFound != null)
                    {
                        return cardFound.prefabReference;
                    }
                }
                else if (_cardToEvaluate is MonsterAbilityCardEnum)
                {
                    MonsterAbilityCardEnum cardTypeFound = (MonsterAbilityCardEnum) _cardToEvaluate;
                    var cardFound = Array.Find(dungeonElement.monsterAbilityCardAssetsDatabase.monsterAbilityCardPrefab,
                        x => x.monsterAbilityCardEnum.Equals(cardTypeFound));
                    if (cardFound != null)
                    {
                        return cardFound.prefabReference;
                    }
                }
                else if (_cardToEvaluate is MonsterCardEnum)
                {
                    MonsterCardEnum cardTypeFound = (MonsterCardEnum) _cardToEvaluate;
                    var cardFound = Array.Find(dungeonElement.monsterCardAssetsDatabase.monsterCardPrefab,
                        x => x.monsterCardEnum.Equals(cardTypeFound));
                    if (cardFound != null)
                    {
                        return cardFound.prefabReference;
                    }
                }
                else if (_cardToEvaluate is TrapCardEnum)
                {
                    TrapCardEnum cardTypeFound = (TrapCardEnum) _cardToEvaluate;
                    var cardFound = Array.Find(dungeonElement.trapCardAssetsDatabase.trapCardPrefab,
                        x => x.trapCardEnum.Equals(cardTypeFound));
                    if (cardFound != null)
                    {
                        return cardFound.prefabReference;
                    }
                }
            }

            // Player-owned card kinds are not stored per dungeon, so they are checked a single
            // time after the dungeon loop.
            if (_cardToEvaluate is AbilityCardEnum)
            {
                AbilityCardEnum abilityTypeFound = (AbilityCardEnum) _cardToEvaluate;
                var abilityFound = Array.Find(prefabAssets.playerScriptables.abilityCardAssetsDatabase.abilityCardPrefab,
                    x => x.abilityCardEnum.Equals(abilityTypeFound));
                if (abilityFound != null)
                {
                    return abilityFound.prefabReference;
                }
            }
            else if (_cardToEvaluate is TalentCardEnum)
            {
                TalentCardEnum cardTypeFound = (TalentCardEnum) _cardToEvaluate;
                var talentFound = Array.Find(prefabAssets.playerScriptables.talentCardAssetsDatabase.talentCardPrefab,
                    x => x.talentCardEnum.Equals(cardTypeFound));
                if (talentFound != null)
                {
                    return talentFound.prefabReference;
                }
            }

            // Reached when the enum type is not handled or when no database contains the value.
            return null;
        });
        EventManager.AddListener<GameObject, AbilityCardEnum>(Topic.PlayerAbilityCardPrefabRequest, 
            _cardToEvaluate =>
            {
                // Direct search of the player ability database; a missing enum yields null rather
                // than an exception.
                var abilityFound = Array.Find(prefabAssets.playerScriptables.abilityCardAssetsDatabase.abilityCardPrefab,
                    x => x.abilityCardEnum.Equals(_cardToEvaluate));
                return abilityFound != null
                    ? abilityFound.prefabReference
                    : null;
            });
            
        EventManager.AddListener<List<GameObject>, ClassWarriorRogueMage>(Topic.PlayerAbilityCardsListRequest, 
            _classToEvaluate =>
        {
            // FindAll yields an empty array when the class has no abilities, and that case is
            // returned as null rather than an empty list, so callers must check for null.
            var abilityCardPrefab = Array.FindAll(prefabAssets.playerScriptables.abilityCardAssetsDatabase.abilityCardPrefab,
                x => x.typeClass.Equals(_classToEvaluate));
            
            return abilityCardPrefab.Length.Equals(0) 
                ? null 
                : abilityCardPrefab.Select(asset => asset.prefabReference).ToList();
        });

        // Two-step lookup: choose the dungeon entry by name, then search its monster ability
        // database. Only a card missing from a found dungeon yields null, so the dungeon name must
        // exist in dungeonScriptableElement.
        EventManager.AddListener<GameObject, MonsterAbilityCardEnum, DungeonName>(Topic.MonsterAbilityCardPrefabRequest, 
        (_cardToEvaluate, _dungeonName) =>
        {
            var dungeonGameObject = Array.Find(prefabAssets.dungeonScriptableElement,
                x => x.dungeonName == _dungeonName);
            var cardFound = Array.Find(dungeonGameObject.monsterAbilityCardAssetsDatabase.monsterAbilityCardPrefab,
                x => x.monsterAbilityCardEnum == _cardToEvaluate);
            return cardFound != null
                ? cardFound.prefabReference
                : null;
        });    
        // Same two-step pattern as the monster ability lookup, applied to the monster card
        // database.
        EventManager.AddListener<GameObject, MonsterCardEnum, DungeonName>(Topic.MonsterCardPrefabRequest, 
        (_cardToEvaluate, _dungeonName) =>
        {
            var dungeonGameObject = Array.Find(prefabAssets.dungeonScriptableElement,
                x => x.dungeonName == _dungeonName);
            var cardFound = Array.Find(dungeonGameObject.monsterCardAssetsDatabase.monsterCardPrefab,
                x => x.monsterCardEnum == _cardToEvaluate);
            return cardFound != null
                ? cardFound.prefabReference
                : null;
        });   
        // Same two-step pattern, applied to the trap card database.
        EventManager.AddListener<GameObject, TrapCardEnum, DungeonName>(Topic.TrapCardPrefabRequest, 
        (_cardToEvaluate, _dungeonName) =>
        {
            var dungeonGameObject = Array.Find(prefabAssets.dungeonScriptableElement,
                x => x.dungeonName == _dungeonName);
            var cardFound = Array.Find(dungeonGameObject.trapCardAssetsDatabase.trapCardPrefab,
                x => x.trapCardEnum == _cardToEvaluate);
            return cardFound != null
                ? cardFound.prefabReference
                : null;
        });
        
        // Same two-step pattern, applied to the equipment card database.
        EventManager.AddListener<GameObject, EquipmentCardEnum, DungeonName>(Topic.EquipmentCardPrefabRequest, 
            (_cardToEvaluate, _dungeonName) =>
            {
                var dungeonGameObject = Array.Find(prefabAssets.dungeonScriptableElement,
                    x => x.dungeonName == _dungeonName);
                var cardFound = Array.Find(dungeonGameObject.equipmentCardAssetsDatabase.equipmentCardPrefab,
                    x => x.equipmentCardEnum == _cardToEvaluate);
                return cardFound != null
                    ? cardFound.prefabReference
                    : null;
            });
        EventManager.AddListener<GameObject[], DungeonName>(Topic.GetAllEquipmentCardsPrefabForDungeonRequest, 
            _dungeonName =>
            {
                var dungeon = Array.Find(prefabAssets.dungeonScriptableElement, x => x.dungeonName.Equals(_dungeonName));
                // Returns the prefab reference of every equipment entry in the dungeon, in
                // database order, with no filtering.
                return dungeon.equipmentCardAssetsDatabase.equipmentCardPrefab.Select(equipmentCardPrefab => equipmentCardPrefab.prefabReference).ToArray();
            });

        // Resolves an enemy that may be either a trap or a monster. Traps are searched first, so a
        // name present in both databases returns the trap prefab. Enum.Parse converts each entry's
        // enum name to PossibleEnemies and throws if a name has no matching member. Every entry
        // examined before a match must therefore also exist in PossibleEnemies.
        EventManager.AddListener<GameObject, PossibleEnemies, DungeonName>(Topic.PossibleEnemyCardPrefabRequest, 
        (_cardToEvaluate, _dungeonName) =>
        {
            var dungeonGameObject = Array.Find(prefabAssets.dungeonScriptableElement,
                x => x.dungeonName == _dungeonName);
            var cardFound = Array.Find(dungeonGameObject.trapCardAssetsDatabase.trapCardPrefab,
                x => (PossibleEnemies)Enum.Parse(typeof(PossibleEnemies), x.trapCardEnum.ToString()) == _cardToEvaluate);
            if (cardFound != null)
            {
                return cardFound.prefabReference;
            }
            var monsterCard = Array.Find(dungeonGameObject.monsterCardAssetsDatabase.monsterCardPrefab,
                x => (PossibleEnemies)Enum.Parse(typeof(PossibleEnemies), x.monsterCardEnum.ToString()) == _cardToEvaluate);
            if (monsterCard != null)
            {
                return monsterCard.prefabReference;
            }
            return null;
        });  
        
        
        EventManager.AddListener<Sprite>(Topic.PlayerAbilitiesDissolvePatternRequest,
            () =>
            {
                // Single sprite shared by all player abilities; no parameter is needed.
                return prefabAssets.playerScriptables.abilityCardAssetsDatabase.dissolvePattern;
            });
        
        EventManager.AddListener<Sprite, DungeonName>(Topic.EnemyAbilitiesDissolvePatternRequest,
            _dungeonName =>
            {
                // Each dungeon keeps its own monster ability dissolve sprite, chosen by dungeon
                // name.
                return Array.Find(prefabAssets.dungeonScriptableElement,
                    x => x.dungeonName == _dungeonName).monsterAbilityCardAssetsDatabase.dissolvePattern;
            });
        
        // Matches abilities by enum name text, because PossibleAbilities and the database enums
        // are different types. Search order is traps, then monster abilities, within each dungeon
        // in array order, stopping at the first dungeon that has the name; player abilities are
        // checked last. For example, a name that exists as both a dungeon trap and a player
        // ability returns the trap's logic.
        EventManager.AddListener<LogicEffectClass, PossibleAbilities>(Topic.CardEffectsLogicRequest,
        _abilityName =>
        {
            // Remains null, and is returned as null, when no database holds the name.
            LogicEffectClass logicToReturn = null;
            foreach (var dungeonGameObject in prefabAssets.dungeonScriptableElement)
            {
                if (Array.Exists(dungeonGameObject.trapCardAssetsDatabase.trapCardPrefab,
                        x => x.trapCardEnum.ToString() == _abilityName.ToString()))
                {
                    logicToReturn = Array.Find(dungeonGameObject.trapCardAssetsDatabase.trapCardPrefab,
                        x => x.trapCardEnum.ToString() == _abilityName.ToString()).logicEffectClass;
                    break;
                }
                else if (Array.Exists(dungeonGameObject.monsterAbilityCardAssetsDatabase.monsterAbilityCardPrefab,
                             x => x.monsterAbilityCardEnum.ToString() == _abilityName.ToString()))
                {
                    logicToReturn = Array.Find(dungeonGameObject.monsterAbilityCardAssetsDatabase.monsterAbilityCardPrefab,
                        x => x.monsterAbilityCardEnum.ToString() == _abilityName.ToString()).logicEffectClass;
                    break;
                }
            }
            // A match whose logicEffectClass is null also fails this test, so the search then
            // continues into the player ability database.
            if (logicToReturn != null)
            {
                return logicToReturn;
            }
            if (Array.Exists(prefabAssets.playerScriptables.abilityCardAssetsDatabase.abilityCardPrefab,
                    x => x.abilityCardEnum.ToString() == _abilityName.ToString()))
            {
                logicToReturn = Array.Find(prefabAssets.playerScriptables.abilityCardAssetsDatabase.abilityCardPrefab,
                    x => x.abilityCardEnum.ToString() == _abilityName.ToString()).logicEffectClass;
            }

            return logicToReturn;
        });
        
        // Returns the monster's stored abilities list itself, not a copy, so changes made by a
        // caller affect the asset data. No null check is made, so an unknown monster or dungeon
        // throws instead of returning null.
        EventManager.AddListener<List<MonsterAbilityCardPrefab>, MonsterCardEnum, DungeonName>(Topic.MonsterAbilityListRequest,
        (_monsterName, _dungeonName) =>
        {
            var dungeonGameObject = Array.Find(prefabAssets.dungeonScriptableElement,
                x => x.dungeonName == _dungeonName);
            var monsterCardFound = Array.Find(dungeonGameObject.monsterCardAssetsDatabase.monsterCardPrefab,
                x => x.monsterCardEnum == _monsterName);
            return monsterCardFound.abilities;
        });
        // Stat lookup using the same trap-then-monster order and Enum.Parse name matching as the
        // enemy prefab request. -1 signals that neither database has the enemy.
        EventManager.AddListener<int, PossibleEnemies, DungeonName>(Topic.PossibleEnemyHealthRequest, 
        (_cardToEvaluate, _dungeonName) =>
        {
            var dungeonGameObject = Array.Find(prefabAssets.dungeonScriptableElement,
                x => x.dungeonName == _dungeonName);
            var cardFound = Array.Find(dungeonGameObject.trapCardAssetsDatabase.trapCardPrefab,
                x => (PossibleEnemies)Enum.Parse(typeof(PossibleEnemies), x.trapCardEnum.ToString()) == _cardToEvaluate);
            if (cardFound != null)
            {
                return cardFound.life;
            }
            var monsterCard = Array.Find(dungeonGameObject.monsterCardAssetsDatabase.monsterCardPrefab,
                x => (PossibleEnemies)Enum.Parse(typeof(PossibleEnemies), x.monsterCardEnum.ToString()) == _cardToEvaluate);
            if (monsterCard != null)
            {
                return monsterCard.life;
            }
            return -1;
        }); 
        // Defense counterpart of the health lookup, with the same search order and the same -1
        // when nothing matches.
        EventManager.AddListener<int, PossibleEnemies, DungeonName>(Topic.PossibleEnemyDefenseRequest, 
        (_cardToEvaluate, _dungeonName) =>
        {
            var dungeonGameObject = Array.Find(prefabAssets.dungeonScriptableElement,
                x => x.dungeonName == _dungeonName);
            var cardFound = Array.Find(dungeonGameObject.trapCardAssetsDatabase.trapCardPrefab,
                x => (PossibleEnemies)Enum.Parse(typeof(PossibleEnemies), x.trapCardEnum.ToString()) == _cardToEvaluate);
            if (cardFound != null)
            {
                return cardFound.defense;
            }
            var monsterCard = Array.Find(dungeonGameObject.monsterCardAssetsDatabase.monsterCardPrefab,
                x => (PossibleEnemies)Enum.Parse(typeof(PossibleEnemies), x.monsterCardEnum.ToString()) == _cardToEvaluate);
            if (monsterCard != null)
            {
                return monsterCard.defense;
            }
            return -1;
        });
        // Experience-reward counterpart of the health lookup, with the same search order and the
        // same -1 when nothing matches.
        EventManager.AddListener<int, PossibleEnemies, DungeonName>(Topic.PossibleEnemyExpGivenRequest, 
        (_cardToEvaluate, _dungeonName) =>
        {
            var dungeonGameObject = Array.Find(prefabAssets.dungeonScriptableElement,
                x => x.dungeonName == _dungeonName);
            var cardFound = Array.Find(dungeonGameObject.trapCardAssetsDatabase.trapCardPrefab,
                x => (PossibleEnemies)Enum.Parse(typeof(PossibleEnemies), x.trapCardEnum.ToString()) == _cardToEvaluate);
            if (cardFound != null)
            {
                return cardFound.expGiven;
            }
            var monsterCard = Array.Find(dungeonGameObject.monsterCardAssetsDatabase.monsterCardPrefab,
                x => (PossibleEnemies)Enum.Parse(typeof(PossibleEnemies), x.monsterCardEnum.ToString()) == _cardToEvaluate);
            if (monsterCard != null)
            {
                return monsterCard.expGiven;
            }
            return -1;
        });
        
        EventManager.AddListener<DungeonAssets, DungeonName>(Topic.DungeonAssetsRequest, 
        (_dungeonName) =>
        {
            // Picks the dungeon entry by name and returns its assets, with no check for a missing
            // dungeon.
            return Array.Find(prefabAssets.dungeonScriptableElement,
                x => x.dungeonName.Equals(_dungeonName)).dungeonAssets;

        });
        
        EventManager.AddListener<DungeonSettings, int>(Topic.DungeonSettingsRequest,
        (_dungeonIndex) =>
        {
            // Uses an array index instead of a dungeon name; an index outside the array throws
            // IndexOutOfRangeException.
            return prefabAssets.dungeonScriptableElement[_dungeonIndex].dungeonSettings;
        });


        // Quadratic curve in (level - 1), computed in int: a*(L-1)^2 + b*(L-1) + c. For example,
        // with a = 10, b = 20, c = 100 and level 3: 10*4 + 20*2 + 100 = 180. Level 1 returns only
        // the known term.
        EventManager.AddListener<int, int>(Topic.ExpNeededForNextLevelRequest,
        (_currentLevel) =>
        {
            int secondGradeFormula = prefabAssets.experienceEquation.secondGradeCoefficient *
                                    ((_currentLevel - 1) * (_currentLevel - 1));
            
            int firstGradeFormula = prefabAssets.experienceEquation.firstGradeCoefficient *
                                    (_currentLevel - 1);
            
            int knownTermOfTheEquation = prefabAssets.experienceEquation.knownTerm;
            return firstGradeFormula + secondGradeFormula + knownTermOfTheEquation;
        });
        
        EventManager.AddListener<VariableInfluenceZoneEnum, AbilityCardEnum>(Topic.PlayerAbilityCardInfluenceZoneRequest,
        (_abilityName) =>
        {
            // No null check is made, so an ability enum missing from the player database throws.
            return Array.Find(prefabAssets.playerScriptables.abilityCardAssetsDatabase.abilityCardPrefab, 
                x => x.abilityCardEnum == _abilityName).variableInfluenceZoneEnum;
        });
        
        // Maps the player's owned equipment to prefabs. It flattens the equipment databases of all
        // dungeons into one list, matches each owned entry's Name to the first prefab with that
        // enum, and for any type other than None keeps only prefabs whose EquipmentCard component
        // has that Type.
        EventManager.AddListener<List<GameObject>, EquipmentType>(Topic.GetEquipmentCardsOwnedRequest, 
        _type =>
        {
            // Owned items are fetched fresh on every call through the event manager, so
            // PlayerEconomyReferenceRequest needs a listener before this topic is invoked.
            var equipmentCardInstancedata = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentCardOwned;

            List<EquipmentCardPrefab> allEquipmentCards = new List<EquipmentCardPrefab>();

            foreach (var dungeonScriptableElement in prefabAssets.dungeonScriptableElement)
            {
                // Dungeons without an equipment database are skipped instead of breaking the whole
                // scan.
                if(dungeonScriptableElement.equipmentCardAssetsDatabase == null)continue;
                allEquipmentCards.AddRange(dungeonScriptableElement.equipmentCardAssetsDatabase.equipmentCardPrefab);
            }

            // Every owned Name must have a prefab, because a failed Find returns null and reading
            // prefabReference on it throws. Duplicate owned entries yield duplicate prefabs. The
            // type filter reads the prefab's own component data, not the owned instance.
            return _type.Equals(EquipmentType.None) ? equipmentCardInstancedata.Select(instanceData => allEquipmentCards.Find(prefab => prefab.equipmentCardEnum.Equals(instanceData.Name)).prefabReference).ToList() : equipmentCardInstancedata.Select(t => allEquipmentCards.Find(prefab => prefab.equipmentCardEnum.Equals(t.Name)).prefabReference).Where(iteratedCard => iteratedCard.GetComponent<EquipmentCard>().instanceData.Type.Equals(_type)).ToList();
        });
            
        
        EventManager.AddListener<List<GameObject>>(Topic.GetAllOwnedEquipmentCards,
            () =>
            {
                // The list returned for weapons is reused as the accumulator. Results come in the
                // order weapon, amulet, armor, ring, and only these four types are gathered.
                var weaponCards = EventManager.Invoke<List<GameObject>, EquipmentType>(Topic.GetEquipmentCardsOwnedRequest, EquipmentType.Weapon);
                weaponCards.AddRange(EventManager.Invoke<List<GameObject>, EquipmentType>(Topic.GetEquipmentCardsOwnedRequest, EquipmentType.Amulet));
                weaponCards.AddRange(EventManager.Invoke<List<GameObject>, EquipmentType>(Topic.GetEquipmentCardsOwnedRequest, EquipmentType.Armor));
                weaponCards.AddRange(EventManager.Invoke<List<GameObject>, EquipmentType>(Topic.GetEquipmentCardsOwnedRequest, EquipmentType.Ring));

                return weaponCards;
            });


        // Collects non-legendary equipment from the dungeons before the given one, so DungeonName
        // values must line up with array positions. For example, value 2 scans entries 0 and 1,
        // and value 0 returns an empty list.
        EventManager.AddListener<List<GameObject>, DungeonName>(Topic.GetEquipmentCardsUntilSpecifiDungeonExcludingLegedariesRequest,
        _dungeonName =>
        {
            var equipmentCardsFound = new List<GameObject>();
            for (int i = 0; i < (int)_dungeonName; i++)
            {
                for (int j = 0; j < prefabAssets.dungeonScriptableElement[i].equipmentCardAssetsDatabase.equipmentCardPrefab.Length; j++)
                {
                    // Rarity is read from the prefab's EquipmentCard settings, so every scanned
                    // prefab needs that component.
                    if (!prefabAssets.dungeonScriptableElement[i].equipmentCardAssetsDatabase.equipmentCardPrefab[j].prefabReference.GetComponent<EquipmentCard>().settings.rarity.Equals(RarityCard.Legendary))
                    {
                        equipmentCardsFound.Add(prefabAssets.dungeonScriptableElement[i].equipmentCardAssetsDatabase.equipmentCardPrefab[j].prefabReference);
                    }
                }
            }
            return equipmentCardsFound;
        });
        
        

        // Loot tables are chosen by dungeon name and returned as the stored array.
        EventManager.AddListener<DungeonLootTable[], DungeonName>(AssetsKeeperTopics.LootTableRequest,
            _dungeonName => 
            Array.Find(prefabAssets.dungeonScriptableElement,x => x.dungeonName == _dungeonName).dungeonLootTables);
    }

    protected override void AddEvents()
    {
        // Each registration lists the return type first and then the parameter types, matching the
        // lambda attached for the same topic in AddListeners.
        EventManager.AddEvent<GameObject, Enum>(Topic.CardPrefabRequest, TopicType.Function);
        EventManager.AddEvent<GameObject, AbilityCardEnum>(Topic.PlayerAbilityCardPrefabRequest, TopicType.Function);
        EventManager.AddEvent<List<GameObject>, ClassWarriorRogueMage>(Topic.PlayerAbilityCardsListRequest, TopicType.Function);
        EventManager.AddEvent<GameObject, MonsterAbilityCardEnum, DungeonName>(Topic.MonsterAbilityCardPrefabRequest, TopicType.Function);
        EventManager.AddEvent<GameObject, MonsterCardEnum, DungeonName>(Topic.MonsterCardPrefabRequest, TopicType.Function);
        EventManager.AddEvent<GameObject, TrapCardEnum, DungeonName>(Topic.TrapCardPrefabRequest, TopicType.Function);
        EventManager.AddEvent<GameObject, EquipmentCardEnum, DungeonName>(Topic.EquipmentCardPrefabRequest, TopicType.Function);
        EventManager.AddEvent<GameObject[], DungeonName>(Topic.GetAllEquipmentCardsPrefabForDungeonRequest, TopicType.Function);
        EventManager.AddEvent<LogicEffectClass, PossibleAbilities>(Topic.CardEffectsLogicRequest, TopicType.Function);
        EventManager.AddEvent<List<MonsterAbilityCardPrefab>, MonsterCardEnum, DungeonName>(Topic.MonsterAbilityListRequest,
            TopicType.Function);
        
        EventManager.AddEvent<Sprite>(Topic.PlayerAbilitiesDissolvePatternRequest,TopicType.Function);
        EventManager.AddEvent<Sprite, DungeonName>(Topic.EnemyAbilitiesDissolvePatternRequest,TopicType.Function);
        EventManager.AddEvent<DungeonLootTable[], DungeonName>(AssetsKeeperTopics.LootTableRequest,TopicType.Function);

        
        EventManager.AddEvent<GameObject, PossibleEnemies, DungeonName>(Topic.PossibleEnemyCardPrefabRequest, TopicType.Function);
        
        EventManager.AddEvent<int, PossibleEnemies, DungeonName>(Topic.PossibleEnemyHealthRequest,TopicType.Function);
        EventManager.AddEvent<int, PossibleEnemies, DungeonName>(Topic.PossibleEnemyDefenseRequest,TopicType.Function);
        EventManager.AddEvent<int, PossibleEnemies, DungeonName>(Topic.PossibleEnemyExpGivenRequest,TopicType.Function);
        
        EventManager.AddEvent<DungeonAssets, DungeonName>(Topic.DungeonAssetsRequest,TopicType.Function);
        EventManager.AddEvent<DungeonSettings, int>(Topic.DungeonSettingsRequest,TopicType.Function);
        EventManager.AddEvent<int, int>(Topic.ExpNeededForNextLevelRequest,TopicType.Function);

        EventManager.AddEvent<VariableInfluenceZoneEnum, AbilityCardEnum>(Topic.PlayerAbilityCardInfluenceZoneRequest,TopicType.Function);

        EventManager.AddEvent<List<GameObject>, EquipmentType>(Topic.GetEquipmentCardsOwnedRequest,TopicType.Function);
        EventManager.AddEvent<List<GameObject>>(Topic.GetAllOwnedEquipmentCards,TopicType.Function);
        
        EventManager.AddEvent<List<GameObject>, DungeonName>(Topic.GetEquipmentCardsUntilSpecifiDungeonExcludingLegedariesRequest,TopicType.Function);

    }

    #endregion
}
