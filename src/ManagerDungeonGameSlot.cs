/*
 * Each ManagerDungeonGameSlot hands its work to a slot-behaviour object picked by its slotEnum:
 * EnemySlot for the three enemy positions and PlayerSlot for the three player positions. The
 * manager drives that object through its PreInitialization, AddEvents and AddListeners hooks, and
 * also registers topics that return its GameObject and a card's ability effects. When a card
 * arrives on the SlotInitialization topic, the slot gives it the dissolve material, sets its clip
 * amount to 1 and reparents it. Later, CardDissolveRequest starts a coroutine that runs the clip
 * amount down to 0 and destroys the card. Enemy slots also hide the enemy's stat displays first,
 * supply an ability material and play post-effect animations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Package.CustomLibrary;
using UnityEngine;
using UnityEngine.UI;
using EventManager = Package.EventManager;
using Package.EventManager.Implementation;
using Random = UnityEngine.Random;

/// <summary>
/// Holds the slot's repo and the card currently placed in it. cardInstance is overwritten at each
/// SlotInitialization, so a dissolve always acts on the most recent card.
/// </summary>
public class SlotBaseClass
{
    [SerializeField] protected RepoDungeonGameSlot repoDungeonGameSlot;
    
    protected GameObject cardInstance;

    protected void PreInitializationGenericMethod(RepoDungeonGameSlot _repoDungeonGameSlot)
    {
        repoDungeonGameSlot = _repoDungeonGameSlot;
    }
    
    /// <summary>
    /// Topic names start with the slot's enum name, so each of the six slots gets its own pair of
    /// topics.
    /// </summary>
    protected void AddGenericSlotEvents(SlotEnum _slotEnum)
    {
        EventManager.EventManager.AddEvent<GameObject>(_slotEnum.ToString() + SlotTopics.SlotInitialization , TopicType.Event, true);
        
        EventManager.EventManager.AddEvent<Coroutine>(_slotEnum.ToString() + SlotTopics.CardDissolveRequest , TopicType.Function, true);
    }
    
    protected void AddGenericSlotListeners(SlotEnum _slotEnum, Transform _transform)
    {
        EventManager.EventManager.AddListener<GameObject>(_slotEnum.ToString() + SlotTopics.SlotInitialization , _gameobject =>
        {
            InitializeGenericSlot(_gameobject, _transform);
        });
    }
    
    /// <summary>
    /// Fades the card's canvas group and runs a shader-based dissolve over the same duration, then
    /// destroys the card.
    /// </summary>
    protected virtual IEnumerator DissolveCardCO(GameObject _cardToDissolve)
    {
        UtilitiesUI.ObjectEnhancedDeactivation(_cardToDissolve.GetComponent<CanvasGroup>(), 1f, 0f, ConstantValues.DISSOLVECARDTIME, 0f);
        EventManager.EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.EnemyDeath);
        Material materialToManipulate = _cardToDissolve.GetComponent<Card>().commonData.background.material;

        // The clip amount was set to 1 at initialization, so speedStep is 1 / DISSOLVECARDTIME.
        // For a time of 2, that gives 0.5, and timer falls from 1 to 0 in about 2 seconds.
        float speedStep = materialToManipulate.GetFloat("_ClipAmount") / ConstantValues.DISSOLVECARDTIME;
        
        float timer = 1f;
        while (timer > 0f)
        {
            timer -= Time.deltaTime * speedStep;
            materialToManipulate.SetFloat("_ClipAmount", timer);

            yield return null;
        }
        
        // The last frame can push timer below 0, so the value is set to exactly 0 before the card
        // is destroyed.
        materialToManipulate.SetFloat("_ClipAmount", 0f);
        UnityEngine.Object.Destroy(_cardToDissolve);
    }
    
    /// <summary>
    /// A material whose name contains "Heroic" is kept as it is. Any other card gets the repo's
    /// mainCardMaterial, with its "_Sprite" texture taken from the card's own sprite.
    /// </summary>
    protected virtual void InitializeGenericSlot(GameObject _gameobject, Transform _transform)
    {
        cardInstance = _gameobject;
        Card.BaseSpecificDataClass cardData = cardInstance.GetComponent<Card>().commonData;
        if (!cardData.background.material.name.Contains("Heroic"))
        {
            cardData.background.material = repoDungeonGameSlot.mainCardMaterial;
        
            cardData.background.material.SetTexture("_Sprite",cardData.background.sprite.texture);
        }
        
        // Starts the clip amount at 1, the value the dissolve coroutine counts down from.
        cardData.background.material.SetFloat("_ClipAmount", 1f);
        
        _gameobject.transform.SetParent(_transform);
    }
}

public class EnemySlot : SlotBaseClass, ISlotOwner
{
    public RepoDungeonGameEnemySlot repoDungeonGameEnemySlot;
    public void PreInitialization(RepoDungeonGameSlot _repoDungeonGameSlot)
    {
        PreInitializationGenericMethod(_repoDungeonGameSlot);
        // The repo must be a RepoDungeonGameEnemySlot. Otherwise the cast gives null and the rest
        // of setup is skipped.
        repoDungeonGameEnemySlot = _repoDungeonGameSlot as RepoDungeonGameEnemySlot;

        if (repoDungeonGameEnemySlot == null)
        {
            Debug.LogError("An Issue with EnemySlot Repo Unboxing\n");
            return;
        }
        
        // Follows the chain from the current dungeon to its assets to the empty-monster sprite. A
        // null at any step logs an error and leaves the front image unchanged.
        DungeonInstanceData dungeonInstanceData = EventManager.EventManager.Invoke<DungeonInstanceData>(Topic.DungeonInstanceDataRequest);

        if (dungeonInstanceData == null)
        {
            Debug.LogError("Dungeon Instance Data requested to Player data manager gives a null reference\n");
            return;
        }
        
        DungeonName dungeonName = dungeonInstanceData.currentDungeon;
        
        DungeonAssets dungeonAssets = EventManager.EventManager.Invoke<DungeonAssets, DungeonName>(Topic.DungeonAssetsRequest, dungeonName);

        if (dungeonAssets == null)
        {
            Debug.LogError("Dungeon Assets Data requested to Player data manager gives a null reference\n");
            return;
        }

        repoDungeonGameEnemySlot.frontImage.sprite = dungeonAssets.emptyMonsterSlot;
    }

    public void AddEvents(SlotEnum _slotEnum)
    {
        AddGenericSlotEvents(_slotEnum);

        EventManager.EventManager.AddEvent<Material>(_slotEnum.ToString() + SlotTopics.AbilityMaterialRequest , TopicType.Function, true);

        EventManager.EventManager.AddEvent<string>(_slotEnum.ToString() + SlotTopics.PostEffectTrigger , TopicType.Event, true);
    }

    public void AddListeners(SlotEnum _slotEnum, Transform _transform)
    {
        AddGenericSlotListeners(_slotEnum, _transform);
        
        // Converts the slot enum to a CharacterEnum to reach this enemy's stat topics. If no
        // conversion exists, it returns null instead of a coroutine.
        EventManager.EventManager.AddListener<Coroutine>(_slotEnum.ToString() + SlotTopics.CardDissolveRequest , () =>
        {
            if (!_slotEnum.EnumConversionIsPossible(CharacterEnum.None))
            {
                Debug.LogError("No conversion possible suring monster death");
                return null;
            }
            
            CharacterEnum myEnemyEnum = _slotEnum.EnumConverter(CharacterEnum.None);
            
            // Hides life, shield and the four marker displays before the card dissolves.
            EventManager.EventManager.Invoke<Coroutine, Visibility>(myEnemyEnum.ToString() + PrimaryStat.Life + PrimaryStatTopics.PrimaryStatVisibility, Visibility.Off);
            EventManager.EventManager.Invoke<Coroutine, Visibility>(myEnemyEnum.ToString() + PrimaryStat.Shield + PrimaryStatTopics.PrimaryStatVisibility, Visibility.Off);
            

            EventManager.EventManager.Invoke<Coroutine, Visibility>(myEnemyEnum.ToString() + PrimaryStat.FireMarker + PrimaryStatTopics.PrimaryStatVisibility, Visibility.Off);
            EventManager.EventManager.Invoke<Coroutine, Visibility>(myEnemyEnum.ToString() + PrimaryStat.IceMarker + PrimaryStatTopics.PrimaryStatVisibility, Visibility.Off);
            EventManager.EventManager.Invoke<Coroutine, Visibility>(myEnemyEnum.ToString() + PrimaryStat.PoisonMarker + PrimaryStatTopics.PrimaryStatVisibility, Visibility.Off);
            EventManager.EventManager.Invoke<Coroutine, Visibility>(myEnemyEnum.ToString() + PrimaryStat.InvulnerabilityMarker + PrimaryStatTopics.PrimaryStatVisibility, Visibility.Off);

            return UtilitiesGen.CustomStartCoroutine(DissolveCardCO(cardInstance));
        });
        
        EventManager.EventManager.AddListener<Material>(_slotEnum.ToString() + SlotTopics.AbilityMaterialRequest , () =>
        {
            return repoDungeonGameEnemySlot.enemyAbilityCardMaterial;
        });
        
        // Only "FireMarker" and "PoisonMarker" trigger an animator, each on its own. Any other
        // name is ignored.
        EventManager.EventManager.AddListener<string>(_slotEnum.ToString() + SlotTopics.PostEffectTrigger , _triggerName =>
        {
            if(_triggerName.Equals("FireMarker"))
                repoDungeonGameEnemySlot.postEffectFireAnimator.SetTrigger(_triggerName);
            else if(_triggerName.Equals("PoisonMarker"))
                repoDungeonGameEnemySlot.postEffectPoisonAnimator.SetTrigger(_triggerName);
        });
    }

    /// <summary>
    /// The card is parented to the slot itself as its second child. Its dissolve pattern comes from
    /// the current dungeon.
    /// </summary>
    protected override void InitializeGenericSlot(GameObject _gameobject, Transform _transform)
    {
        base.InitializeGenericSlot(_gameobject, _transform);
        _gameobject.transform.SetSiblingIndex(1);
        
        DungeonName dungeon = EventManager.EventManager.Invoke<DungeonInstanceData>(Topic.DungeonInstanceDataRequest).currentDungeon;
        
        _gameobject.GetComponent<Card>().commonData.background.material.SetTexture("_DissolvePattern", EventManager.EventManager.Invoke<Sprite, DungeonName>(Topic.EnemyAbilitiesDissolvePatternRequest, dungeon).texture);
    }
}

/// <summary>
/// Player slots answer only the generic topics. Their dissolve skips hiding any stats.
/// </summary>
public class PlayerSlot : SlotBaseClass, ISlotOwner
{
    public void PreInitialization(RepoDungeonGameSlot _repoDungeonGameSlot)
    {
        PreInitializationGenericMethod(_repoDungeonGameSlot);
    }
    public void AddEvents(SlotEnum _slotEnum)
    {
        AddGenericSlotEvents(_slotEnum);
    }
    public void AddListeners(SlotEnum _slotEnum, Transform _transform)
    {
        AddGenericSlotListeners(_slotEnum, _transform);
        
        EventManager.EventManager.AddListener<Coroutine>(_slotEnum.ToString() + SlotTopics.CardDissolveRequest , () => UtilitiesGen.CustomStartCoroutine(DissolveCardCO(cardInstance)));
    }

    protected override void InitializeGenericSlot(GameObject _gameobject, Transform _transform)
    {
        // Passes the slot's parent, so the card becomes a sibling of the slot at index 1, which is
        // where the GetAbilityRequest listener looks for it.
        base.InitializeGenericSlot(_gameobject, _transform.parent);
        _gameobject.transform.SetSiblingIndex(1);
        _gameobject.GetComponent<Card>().commonData.background.material.SetTexture("_DissolvePattern",
			EventManager.EventManager.Invoke<Sprite>(Topic.PlayerAbilitiesDissolvePatternRequest).texture);
    }
}

public class ManagerDungeonGameSlot : ManagerBaseClass
{
    #region Repo

    [SerializeField] private RepoDungeonGameSlot repoDungeonGameSlot;

    [SerializeField] private SlotEnum slotEnum;

    #endregion

    #region Attributes

    /// <summary>
    /// Static, so there is one behaviour object per slot enum, shared by every manager and kept
    /// between scenes. Two managers with the same slotEnum would overwrite each other's repo and
    /// card. A slotEnum missing from this table throws KeyNotFoundException.
    /// </summary>
    private static readonly Dictionary<SlotEnum, ISlotOwner> SlotBehaviour = new Dictionary<SlotEnum, ISlotOwner>
    {
        {SlotEnum.LeftEnemy, new EnemySlot()},
        {SlotEnum.MidEnemy, new EnemySlot()},
        {SlotEnum.RightEnemy, new EnemySlot()},
        {SlotEnum.LeftPlayer, new PlayerSlot()},
        {SlotEnum.MidPlayer, new PlayerSlot()},
        {SlotEnum.RightPlayer, new PlayerSlot()}
    };

    #endregion

    #region Generic Methods

    protected override void PreInitialization()
    {
        base.PreInitialization();

        SlotBehaviour[slotEnum].PreInitialization(repoDungeonGameSlot);
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        SlotBehaviour[slotEnum].AddEvents(slotEnum);

        EventManager.EventManager.AddEvent<GameObject>(SlotTopics.GetGameObjectRequest + slotEnum.ToString(),
            TopicType.Function, true);
        
        EventManager.EventManager.AddEvent<AbilityAndTrapClass.EffectClass>(SlotTopics.GetAbilityRequest + slotEnum.ToString(),
            TopicType.Function, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        SlotBehaviour[slotEnum].AddListeners(slotEnum, gameObject.transform);

        // Returns this slot manager's own GameObject.
        EventManager.EventManager.AddListener<GameObject>(SlotTopics.GetGameObjectRequest + slotEnum.ToString(), 
            () =>  gameObject);

        EventManager.EventManager.AddListener<AbilityAndTrapClass.EffectClass>(SlotTopics.GetAbilityRequest + slotEnum.ToString(), () =>
        {
            // Reads the parent's second child, which is the card PlayerSlot places there, and
            // returns its PlayerAbilityCard effects.
            return gameObject.transform.parent.GetChild(1).GetComponent<PlayerAbilityCard>().effectsData;
        });
    }

    #endregion
}
