using System;
using System.Collections.Generic;
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine;

/// <summary>
/// A stat shown as a fill gauge (life, energy, mana) for one character.
/// </summary>
public class ContainerStat : ContainerStatBaseClass, IPrimaryStatOwner
{
    /// <summary>
    /// Takes the widget's container repo.
    /// </summary>
    public void PreInitializationPrimaryStat(RepoDungeonGamePrimaryStat _repoDungeonGamePrimaryStat)
    {
        PreInitializeGenericContainer(_repoDungeonGamePrimaryStat);
    }

    /// <summary>
    /// Creates the {Character}{Stat} visibility and new-value topics.
    /// </summary>
    public virtual void AddEvents(CharacterEnum _characterEnum, PrimaryStat _primaryStat)
    {
        AddGenericContainerStatEvents(_characterEnum, _primaryStat);
    }

    /// <summary>
    /// Listens to the {Character}{Stat} visibility and new-value topics.
    /// </summary>
    public virtual void AddListeners(CharacterEnum _characterEnum, PrimaryStat _primaryStat)
    {
        AddGenericContainerStatListeners(_characterEnum, _primaryStat);
    }

    /// <summary>
    /// Shows the gauge full, with the value as its max.
    /// </summary>
    public void InitializePrimaryStat(int _primaryStatValue)
    {
        InitializeGenericContainerStat(_primaryStatValue);
    }

    /// <summary>
    /// Fades the widget in (On) or out.
    /// </summary>
    public void HandleVisibility(Visibility _visibilityState)
    {
        SetGenericPrimaryStatVisibility(_visibilityState);
    }
}

/// <summary>
/// An enemy's life gauge: {Enemy}LifePrimaryStatInitialization starts it full at the max health of the
/// enemy dealt to that place (DungeonGameData.LevelMonsters, left, mid, right).
/// </summary>
public class EnemyLifeStat : ContainerStat
{
    private CharacterEnum characterEnum;

    /// <summary>
    /// Also creates the {Enemy}{Stat}PrimaryStatInitialization topic.
    /// </summary>
    public override void AddEvents(CharacterEnum _characterEnum, PrimaryStat _primaryStat)
    {
        base.AddEvents(_characterEnum, _primaryStat);

        this.characterEnum = _characterEnum;

        EventManager.AddEvent(_characterEnum.ToString() + _primaryStat + PrimaryStatTopics.PrimaryStatInitialization);
    }

    /// <summary>
    /// Also listens to the {Enemy}{Stat}PrimaryStatInitialization topic.
    /// </summary>
    public override void AddListeners(CharacterEnum _characterEnum, PrimaryStat _primaryStat)
    {
        base.AddListeners(_characterEnum, _primaryStat);

        EventManager.AddListener(_characterEnum.ToString() + _primaryStat + PrimaryStatTopics.PrimaryStatInitialization, InitializeWithDealtEnemy);
    }

    private void InitializeWithDealtEnemy()
    {
        DungeonGameData dungeonGameData = EventManager.Invoke<DungeonGameData>(Topic.DungeonGameDataReferenceRequest);

        // Enemy CharacterEnum values start at 1, so character - 1 indexes LevelMonsters.
        InitializePrimaryStat(dungeonGameData.LevelMonsters[(int)characterEnum - 1].possibleEnemiesInstanceData.maxHealth);
    }
}

/// <summary>
/// The shield of one character: a number with an animator state.
/// </summary>
public class ShieldStat : ShieldStatBaseClass, IPrimaryStatOwner
{
    /// <summary>
    /// Takes the widget's repo with animator.
    /// </summary>
    public void PreInitializationPrimaryStat(RepoDungeonGamePrimaryStat _repoDungeonGamePrimaryStat)
    {
        TakeRepoReference(_repoDungeonGamePrimaryStat);
    }

    /// <summary>
    /// Creates the {Character}Shield visibility, new-value, state and reinitialization topics.
    /// </summary>
    public void AddEvents(CharacterEnum _characterEnum, PrimaryStat _primaryStat)
    {
        AddGenericShieldStatEvents(_characterEnum, _primaryStat);

        EventManager.AddEvent<int>(_characterEnum.ToString() + _primaryStat + ShieldTopics.ReinitializeShieldValue, TopicType.Event);
    }

    /// <summary>
    /// Listens to the {Character}Shield topics; ReinitializeShieldValue sets the value without feedback.
    /// </summary>
    public virtual void AddListeners(CharacterEnum _characterEnum, PrimaryStat _primaryStat)
    {
        AddGenericShieldStatListeners(_characterEnum, _primaryStat);

        EventManager.AddListener<int>(_characterEnum.ToString() + _primaryStat + ShieldTopics.ReinitializeShieldValue, InitializePrimaryStat);
    }

    /// <summary>
    /// Shows the value at once, as the base for the next changes.
    /// </summary>
    public void InitializePrimaryStat(int _primaryStatValue)
    {
        this.currentValue = _primaryStatValue;

        this.repoDungeonGamePrimaryPlusAnimator.text.text = _primaryStatValue.ToString();
    }

    /// <summary>
    /// Fades the widget in (On) or out.
    /// </summary>
    public void HandleVisibility(Visibility _visibilityState)
    {
        SetGenericPrimaryStatVisibility(_visibilityState);
    }
}

/// <summary>
/// A number of one character without the shield's Defense colouring: the player's gold, or a marker,
/// which fades in when its value leaves 0 and out when it returns to 0.
/// </summary>
public class NumberStat : ShieldStat
{
    private readonly bool isMarker;

    /// <summary>
    /// Takes whether the number is a marker.
    /// </summary>
    public NumberStat(bool _isMarker)
    {
        this.isMarker = _isMarker;
    }

    /// <summary>
    /// Listens to the {Character}{Stat} visibility and new-value topics.
    /// </summary>
    public override void AddListeners(CharacterEnum _characterEnum, PrimaryStat _primaryStat)
    {
        AddGenericPrimaryStatsListeners(_characterEnum, _primaryStat);

        EventManager.AddListener<Coroutine, int>(_characterEnum.ToString() + _primaryStat + PrimaryStatTopics.PrimaryStatNewValue, UpdateNumber);
    }

    /// <summary>
    /// Shows the new value; a marker fades in or out as it leaves or returns to 0.
    /// </summary>
    private Coroutine UpdateNumber(int _newValue)
    {
        if (this.isMarker && (_newValue == 0) != (this.currentValue == 0))
        {
            SetGenericPrimaryStatVisibility(_newValue == 0 ? Visibility.Off : Visibility.On);
        }

        this.currentValue = _newValue;

        return UtilitiesUI.SmoothVariation(this.repoDungeonGamePrimaryPlusAnimator.text, _newValue, ConstantValues.PRIMARYSTATVARIATIONTIME);
    }
}

/// <summary>
/// One primary-stat widget of the dungeon fight, chosen by character and stat; its repo
/// (RepoDungeonGameContainerStat, or RepoDungeonGamePrimaryPlusAnimator for Shield, the markers and Gold) is on
/// the same object. The player's widget starts the run's stat at its max (the equipment Defense for Shield, the
/// current gold for Gold, 0 for a marker); an enemy's starts hidden until a card is dealt to its place, a marker
/// until its value leaves 0.
/// </summary>
public class ManagerDungeonGamePrimaryStat : ManagerBaseClass
{
    [SerializeField] private CharacterEnum characterEnum;
    [SerializeField] private PrimaryStat primaryStat;

    /// <summary>
    /// Static and shared, keyed by character and stat name (a marker's or the gold's is made on first use);
    /// a new scene's manager points the same instance at its own repo, so listeners are not added twice.
    /// </summary>
    private static readonly Dictionary<string, IPrimaryStatOwner> primaryStatRepository = new Dictionary<string, IPrimaryStatOwner>()
    {
        { CharacterEnum.Player.ToString() + PrimaryStat.Life, new ContainerStat() },
        { CharacterEnum.Player.ToString() + PrimaryStat.Energy, new ContainerStat() },
        { CharacterEnum.Player.ToString() + PrimaryStat.Mana, new ContainerStat() },
        { CharacterEnum.Player.ToString() + PrimaryStat.Shield, new ShieldStat() },
        { CharacterEnum.LeftEnemy.ToString() + PrimaryStat.Life, new EnemyLifeStat() },
        { CharacterEnum.LeftEnemy.ToString() + PrimaryStat.Shield, new ShieldStat() },
        { CharacterEnum.MidEnemy.ToString() + PrimaryStat.Life, new EnemyLifeStat() },
        { CharacterEnum.MidEnemy.ToString() + PrimaryStat.Shield, new ShieldStat() },
        { CharacterEnum.RightEnemy.ToString() + PrimaryStat.Life, new EnemyLifeStat() },
        { CharacterEnum.RightEnemy.ToString() + PrimaryStat.Shield, new ShieldStat() },
    };

    private IPrimaryStatOwner primaryStatOwner;

    protected override void PreInitialization()
    {
        base.PreInitialization();

        string key = characterEnum.ToString() + primaryStat;
        if (!primaryStatRepository.TryGetValue(key, out primaryStatOwner))
        {
            primaryStatOwner = new NumberStat(IsMarker());
            primaryStatRepository.Add(key, primaryStatOwner);
        }
        primaryStatOwner.PreInitializationPrimaryStat(GetComponent<RepoDungeonGamePrimaryStat>());
    }

    #region DATA FLOW

    protected override void AddEvents()
    {
        base.AddEvents();

        primaryStatOwner.AddEvents(characterEnum, primaryStat);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        primaryStatOwner.AddListeners(characterEnum, primaryStat);
    }

    #endregion

    protected override void Initialization()
    {
        base.Initialization();

        if (characterEnum == CharacterEnum.Player)
        {
            primaryStatOwner.InitializePrimaryStat(StartPlayerStat());
        }
        if (characterEnum != CharacterEnum.Player || IsMarker())
        {
            primaryStatOwner.HandleVisibility(Visibility.Off);
        }
    }

    /// <summary>
    /// Whether the stat is a fire, poison, ice or invulnerability marker.
    /// </summary>
    private bool IsMarker()
    {
        return primaryStat >= PrimaryStat.FireMarker && primaryStat <= PrimaryStat.InvulnerabilityMarker;
    }

    /// <summary>
    /// Sets the player's current stat to its start of run value and returns it: the max for life, energy
    /// and mana, the equipment Defense for the shield; the gold as it is, 0 for a marker.
    /// </summary>
    private int StartPlayerStat()
    {
        PlayerStats playerStats = EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest);
        PlayerEconomy playerEconomy = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest);

        switch (primaryStat)
        {
            case PrimaryStat.Life:
                playerStats.CurrentLife = playerEconomy.MaxLife;
                return playerStats.CurrentLife;
            case PrimaryStat.Energy:
                playerStats.CurrentEnergy = playerEconomy.MaxEnergy;
                return playerStats.CurrentEnergy;
            case PrimaryStat.Mana:
                playerStats.CurrentMana = playerEconomy.MaxMana;
                return playerStats.CurrentMana;
            case PrimaryStat.Shield:
                playerStats.CurrentDefense = Array.Find(playerEconomy.EquipmentBuffs, x => x.statName == BuffEquipmentCard.Defense).Value;
                return playerStats.CurrentDefense;
            case PrimaryStat.Gold:
                return playerEconomy.CurrentGold;
            default:
                return 0;
        }
    }
}
