/*
 * Lets one deck manager component serve either side of the table. ManagerDungeonGameDeck picks a
 * PlayerDeck or EnemyDeck by its characterTypeEnum and forwards its three setup steps to it. Each
 * deck answers a "<type>DeckTransformRequest" with its transform, and a
 * "<type>CardInstanceRequest" by instantiating the requested card prefab under its card container,
 * scaled by cardScale. The enemy deck also shows the current dungeon's monster deck art.
 */
using Package.EventManager;
using Package.EventManager.Implementation;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared by both deck kinds: stores the repo and scale, and registers the deck transform topic.
/// </summary>
public class Deck
{
    [SerializeField] protected RepoDungeonGameDeck repoDungeonGameDeck;
    protected float cardScale;
    protected void GenericDeckPreInitialization(RepoDungeonGameDeck _repoDungeonGameDeck, float _cardScale)
    {
        repoDungeonGameDeck = _repoDungeonGameDeck;
        cardScale = _cardScale;
    }
    protected void AddGenericDeckEvents(CharacterTypeEnum _characterTypeEnum)
    {
        EventManager.AddEvent<Transform>(_characterTypeEnum.ToString()+DeckTopics.DeckTransformRequest.ToString(), TopicType.Function,true);
    }
    protected void AddGenericDeckListeners(CharacterTypeEnum _characterTypeEnum)
    {
        // ManagerDungeonGameCardDrag.Start reads the Player deck's transform through this topic.
        EventManager.AddListener<Transform>(_characterTypeEnum.ToString() + DeckTopics.DeckTransformRequest.ToString(), () =>
        {
           return repoDungeonGameDeck.deckTransform;
        });
    }
}
public class EnemyDeck : Deck, IDeckOwner, IEnemyDeckOwner
{
    protected RepoDungeonGameEnemyDeck repoDungeonGameEnemyDeck;

    public void PreInitialization(RepoDungeonGameDeck _repoDungeonGameDeck, float _cardScale)
    {
        GenericDeckPreInitialization(_repoDungeonGameDeck, _cardScale);
        // The repo must be a RepoDungeonGameEnemyDeck; a plain RepoDungeonGameDeck casts to null
        // and is logged.
        repoDungeonGameEnemyDeck = repoDungeonGameDeck as RepoDungeonGameEnemyDeck;
        if(repoDungeonGameEnemyDeck == null)
        {
            Debug.LogError($"An issue with Enemy Deck Repo Unboxing\n");
            return;
        }
        // Each failed lookup logs an error and stops, leaving the deck image unchanged.
        var dungeonInstanceData = EventManager.Invoke<DungeonInstanceData>(Topic.DungeonInstanceDataRequest.ToString());
        if(dungeonInstanceData == null)
        {
            Debug.LogError($"Dungeon Instance Data requested to Player data manager gives a null reference\n");
            return;
        }
        var _currentDungeon = dungeonInstanceData.currentDungeon;

        var dungeonAssets = EventManager.Invoke<DungeonAssets, DungeonName>(Topic.DungeonAssetsRequest.ToString(), _currentDungeon);
        if (dungeonAssets == null)
        {
            Debug.LogError($"Dungeon Assets Data requested to Player data manager gives a null reference\n");
            return;
        }

        repoDungeonGameEnemyDeck.image.sprite = dungeonAssets.monsterDeck;
    }
    public void AddEvents(CharacterTypeEnum characterTypeEnum)
    {
        AddGenericDeckEvents(characterTypeEnum);
        EventManager.AddEvent<GameObject, PossibleEnemiesInstanceData, DungeonName>(characterTypeEnum.ToString() + DeckTopics.CardInstanceRequest.ToString(), TopicType.Function,true);
    }

    public void AddListeners(CharacterTypeEnum characterTypeEnum)
    {
        AddGenericDeckListeners(characterTypeEnum);
        EventManager.AddListener<GameObject, PossibleEnemiesInstanceData, DungeonName>(characterTypeEnum.ToString() + DeckTopics.CardInstanceRequest.ToString(), TakeAndGiveEnemyCard);
    }

    public GameObject TakeAndGiveEnemyCard(PossibleEnemiesInstanceData _possibleEnemiesInstanceData, DungeonName _dungeonName)
    {
        // The prefab is chosen by enemy name and dungeon, so one enemy can look different in each
        // dungeon.
        GameObject _cardToInstantiate = EventManager.Invoke<GameObject, PossibleEnemies, DungeonName>(Topic.PossibleEnemyCardPrefabRequest.ToString(), _possibleEnemiesInstanceData.enemyName, _dungeonName);
        GameObject _cardInstantiated = Package.CustomLibrary.UtilitiesGen.CustomInstantiate(_cardToInstantiate, repoDungeonGameDeck.cardContainer.transform);
        // The compound *= already scales the card and the outer assignment stores that same value,
        // so the scale is applied once: a prefab at (1,1,1) with cardScale 0.5 ends at
        // (0.5,0.5,0.5).
        _cardInstantiated.transform.localScale = _cardInstantiated.transform.localScale *= cardScale;
        return _cardInstantiated;
    }
}

public class PlayerDeck : Deck, IDeckOwner, IPlayerDeckOwner
{
    /// <summary>
    /// The player deck needs no dungeon lookups; it only stores the repo and scale.
    /// </summary>
    public void PreInitialization(RepoDungeonGameDeck _repoDungeonGameDeck, float _cardScale)
    {
        GenericDeckPreInitialization(_repoDungeonGameDeck, _cardScale);
        this.cardScale = _cardScale;
    }
    public void AddEvents(CharacterTypeEnum characterTypeEnum)
    {
        AddGenericDeckEvents(characterTypeEnum);
        EventManager.AddEvent<GameObject, AbilityCardEnum>(characterTypeEnum.ToString() + DeckTopics.CardInstanceRequest.ToString(), TopicType.Function,true);
    }
    public void AddListeners(CharacterTypeEnum characterTypeEnum)
    {
        AddGenericDeckListeners(characterTypeEnum);
        EventManager.AddListener<GameObject, AbilityCardEnum>(characterTypeEnum.ToString() + DeckTopics.CardInstanceRequest.ToString(), TakeAndGivePlayerCard);
    }

    public GameObject TakeAndGivePlayerCard(AbilityCardEnum _abilityCardEnum)
    {
        // The prefab is chosen by ability card alone.
        GameObject _cardToInstantiate = EventManager.Invoke<GameObject, AbilityCardEnum>(Topic.PlayerAbilityCardPrefabRequest.ToString(), _abilityCardEnum);
        GameObject _cardInstantiated = Package.CustomLibrary.UtilitiesGen.CustomInstantiate(_cardToInstantiate, repoDungeonGameDeck.cardContainer.transform);
        _cardInstantiated.transform.localScale = _cardInstantiated.transform.localScale *= cardScale;
        return _cardInstantiated;
    }
}

public class ManagerDungeonGameDeck : ManagerBaseClass
{
    [SerializeField] private RepoDungeonGameDeck repoDungeonGameDeck;
    [SerializeField] private CharacterTypeEnum characterTypeEnum;
    [Range(0.1f,2f)]
    [SerializeField] private float cardScale;
    /// <summary>
    /// Static, so there is one PlayerDeck and one EnemyDeck shared by every manager; a second
    /// manager of the same type overwrites that deck's repo and scale. Any type other than Player
    /// or Enemy throws KeyNotFoundException.
    /// </summary>
    private static readonly Dictionary<CharacterTypeEnum, IDeckOwner> deckRepository = new Dictionary<CharacterTypeEnum, IDeckOwner>()
    {
        {CharacterTypeEnum.Player, new PlayerDeck() },
        {CharacterTypeEnum.Enemy, new EnemyDeck() }
    };

    protected override void PreInitialization()
    {
        base.PreInitialization();
        deckRepository[characterTypeEnum].PreInitialization(repoDungeonGameDeck, cardScale);
    }
    protected override void AddEvents()
    {
        base.AddEvents();
        deckRepository[characterTypeEnum].AddEvents(characterTypeEnum);
    }
    protected override void AddListeners()
    {
        base.AddListeners();
        deckRepository[characterTypeEnum].AddListeners(characterTypeEnum);
    }
}
