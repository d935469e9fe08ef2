/*
 * Drives one slot of the deck builder's ability graph: its button, sprite, animator, count labels
 * and link to the player's owned card data. Initialization wires the click handler, unlocks an
 * elite slot whose dungeon, picked by the slot's sibling index, is 100 percent complete, adds a
 * zero-quantity owned entry for its card if there is none, then syncs the slot through
 * ReInitializeSlot. ReInitializeSlot, also run on ReInitializeAbilityGraphics, looks up the owned
 * entry for slotInstanceReferences.abilityCard and either lights the slot or blanks it. The elite
 * unlock and non-elite click feedback use abilityCard_NEW instead. UnlockAbility, which the
 * selection manager calls, creates new card data and broadcasts the unlock.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Package.CustomLibrary;
using EventManager = Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

/// <summary>
/// Reference manager for prefab attributes
/// Send all relevant information to managers
/// </summary>
public class SlotIdentifier : ManagerBaseClass
{
    public SlotPrefabReferences slotPrefabReferences;
    public SlotInstanceReferences slotInstanceReferences;
    /// <summary>
    /// Prerequisite slots; each entry supplies the other slot's SlotIdentifier and the link image
    /// that is filled once this slot is unlocked.
    /// </summary>
    public SlotInstanceDependency[] slotInstanceDependency;
    /// <summary>
    /// Either the owned list's own entry found by ReInitializeSlot, null when the card is not
    /// owned, or the new instance created by UnlockAbility.
    /// </summary>
    public AbilityCardInstanceData abilityCardInstanceData;
    /// <summary>
    /// Card looked up for the elite unlock and shown on a non-elite click.
    /// </summary>
    public AbilityCardEnum abilityCard_NEW;
    public bool unlocked;
    
    /// <summary>
    /// Compared by exact string match against "Elite" everywhere in this class.
    /// </summary>
    [Header("Write 'Elite' if this card is elite")]
    public string typeClass;

    protected override void PreInitialization()
    {
        base.PreInitialization();
    }

    protected override void AddListenersToExternalSceneEvents()
    {
        base.AddListenersToExternalSceneEvents();
        
        EventManager.EventManager.AddListener(DeckBuilderTopics.ReInitializeAbilityGraphics, ReInitializeSlot);
    }

    protected override void Initialization()
    {
        // Removes the SlotEditInitializer component if the slot carries one.
        if (GetComponent<SlotEditInitializer>() != null)
            Destroy(GetComponent<SlotEditInitializer>()); // Destory the Edit Scene Scripts

        #region GetClickEvent

        // Each Initialization call adds one more click listener.
        slotPrefabReferences.button.onClick.AddListener(ClickLogic);
        
        #endregion
        
        #region GetClassUnlock

        if (typeClass == "Elite")
        {
            // The slot's index among its siblings selects the dungeon, and only a completion of
            // exactly 100 unlocks the slot.
            bool wave3Complete =
                EventManager.EventManager.Invoke<DungeonStatistic, int>(Topic.
                    GetDungeonStatisticRequest, transform.GetSiblingIndex()).CompletionPercent.Equals(100);

            if (wave3Complete)
            {
                unlocked = true;
                slotInstanceReferences.animator.enabled = true;
                slotInstanceReferences.animator.SetBool("IsUnlocked", true);

                AbilityCardInstanceData optionalAbilityCardInstanceData_NEW =
                    EventManager.EventManager.Invoke<PlayerAbilities>(Topic.
                        PlayerAbilitiesReferenceRequest).AbilityCardOwned.Find(data => data.AbilityCardEnum == abilityCard_NEW);

                // Adds an owned entry with quantity 0 and level 1, so an unlocked elite card is
                // counted as owned with none equipped.
                if (optionalAbilityCardInstanceData_NEW == null)
                {
                    AbilityCardInstanceData abilityCardInstanceData = new AbilityCardInstanceData(abilityCard_NEW);

                    abilityCardInstanceData.EquippedQuantity = 0;
                    abilityCardInstanceData.CardLevel = 1;
                    
                    EventManager.EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).AbilityCardOwned.Add(abilityCardInstanceData);
                    
                    this.abilityCardInstanceData = abilityCardInstanceData;
                }

                List<AbilityCardInstanceData> optionalAbilityCardInstanceData_NEW_NOT_NULL =
                    EventManager.EventManager.Invoke<PlayerAbilities>(Topic.
                        PlayerAbilitiesReferenceRequest).AbilityCardOwned;

                // Finds either the entry just added or the one that already existed, and shows its
                // equipped count.
                AbilityCardInstanceData verySafe = optionalAbilityCardInstanceData_NEW_NOT_NULL.Find(data => data.AbilityCardEnum == abilityCard_NEW);

                if (verySafe != null)
                {
                    slotPrefabReferences.textType1.text = verySafe.EquippedQuantity.ToString();
                }

            }
        }

        #endregion

        // ReInitializeSlot first sets abilityCardInstanceData to null and looks the card up again,
        // this time by slotInstanceReferences.abilityCard.
        ReInitializeSlot();
        
        #region GetClassUnlock
        
        // Repeats the elite unlock and the count label after ReInitializeSlot, whose not-found
        // branch blanks textType1 and sets IsUnlocked to false.
        if (typeClass == "Elite")
        {
            bool wave3Complete =
                EventManager.EventManager.Invoke<DungeonStatistic, int>(Topic.
                    GetDungeonStatisticRequest, transform.GetSiblingIndex()).CompletionPercent.Equals(100);
      
            if (wave3Complete)
            {
                unlocked = true;
                slotInstanceReferences.animator.enabled = true;
                slotInstanceReferences.animator.SetBool("IsUnlocked", true);
        
                List<AbilityCardInstanceData> optionalAbilityCardInstanceData_NEW_NOT_NULL =
                    EventManager.EventManager.Invoke<PlayerAbilities>(Topic.
                        PlayerAbilitiesReferenceRequest).AbilityCardOwned;

                AbilityCardInstanceData verySafe = optionalAbilityCardInstanceData_NEW_NOT_NULL.Find(data => data.AbilityCardEnum == abilityCard_NEW);
                
                if (verySafe != null)
                {
                    slotPrefabReferences.textType1.text = verySafe.EquippedQuantity.ToString();
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// TwoType slots show the equipped quantity and level, OneType slots the quantity only, and
    /// other types are left as they are; abilityCardInstanceData must not be null here.
    /// </summary>
    public void UpdateTextFeedback()
    {
        if (slotInstanceReferences.slotType == SlotType.TwoType)
        {
            slotPrefabReferences.textType2_1.text = abilityCardInstanceData.EquippedQuantity.ToString();
            slotPrefabReferences.textType2_2.text = abilityCardInstanceData.CardLevel.ToString();
        }
        else if (slotInstanceReferences.slotType == SlotType.OneType)
        {
            slotPrefabReferences.textType1.text = abilityCardInstanceData.EquippedQuantity.ToString();
        }
    }

    public void UnlockAbility()
    {
        // Switches to the lit sprite and plays Activation; the IsUnlocked flag is set in a
        // callback passed to UtilitiesGen.CallMethod.
        slotPrefabReferences.cardImageReference.sprite = slotInstanceReferences.cardSpriteOn;
        slotInstanceReferences.animator.Play("Activation");
        
        UtilitiesGen.CallMethod(1, () =>
        {
            slotInstanceReferences.animator.SetBool("IsUnlocked", true);
        });
        
        #region Create instance

        // A new data object rather than an entry from the owned list; the AbilityUnlocked listener
        // appends this same object, so the resets below and later quantity edits also apply to the
        // owned list.
        abilityCardInstanceData = new AbilityCardInstanceData(slotInstanceReferences.abilityCard);

        #endregion

        #region Handle the Unlock Feedback On Card Selection

        // Quantity feedback is sent with the constructor's quantity, before the reset below sets
        // it to 0 and the level to 1.
        EventManager.EventManager.Invoke<int, bool>(DeckBuilderTopics.UpdateCardQuantityFeedback, abilityCardInstanceData.EquippedQuantity, false);
        EventManager.EventManager.Invoke<AbilityCardInstanceData>(DeckBuilderTopics.AbilityUnlocked, abilityCardInstanceData);
        #endregion

        #region Reset Increases
        
        abilityCardInstanceData.EquippedQuantity = 0;
        abilityCardInstanceData.CardLevel = 1;
        
        #endregion

        #region Light corresponding links

        // Fills each prerequisite's link image through a smooth variation toward 1.
        foreach (var slotInstanceDependency in slotInstanceDependency)
        {
            UtilitiesUI.SmoothVariation(slotInstanceDependency.linkInstanceFillerImage, 1, ConstantValues.PRIMARYSTATVARIATIONTIME * 2, 1, 0);
        }
        
        #endregion
        
        unlocked = true;
        
        // The slot is now unlocked, so the upgrade button is turned off.
        EventManager.EventManager.Invoke(DeckBuilderTopics.DisableSkillPointUpgradeButton);
    }
    
    void ReInitializeSlot()
    {
        // An unlocked elite slot is lit before the lookup, which can still blank it if its card is
        // not found.
        if (unlocked && typeClass == "Elite")
        {
            slotPrefabReferences.cardImageReference.sprite = slotInstanceReferences.cardSpriteOn; 
            
            slotInstanceReferences.animator.enabled = true;
            slotInstanceReferences.animator.SetBool("IsUnlocked", true);
        }
        
        // Stays null when the card is not owned; a click on an elite slot then reports quantity
        // -1.
        abilityCardInstanceData = null;
        
        PlayerAbilities playerAbilities = EventManager.EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest);
        
        if (playerAbilities != null)
        {
            // The owned list is searched by slotInstanceReferences.abilityCard, not
            // abilityCard_NEW.
            if (playerAbilities.AbilityCardOwned
                    .Find(x => x.AbilityCardEnum.Equals(slotInstanceReferences.abilityCard)) != null)
            {
                abilityCardInstanceData = playerAbilities.AbilityCardOwned.Find(x =>
                    x.AbilityCardEnum.Equals(slotInstanceReferences.abilityCard));
                slotPrefabReferences.cardImageReference.sprite = slotInstanceReferences.cardSpriteOn;

                if (slotInstanceReferences.animator != null)
                {
                    slotInstanceReferences.animator.SetBool("IsUnlocked", true);
                }

                UpdateTextFeedback();

                // Null entries are skipped; fills are set to 1 at once, unlike the animated fill
                // in UnlockAbility.
                foreach (var dependency in slotInstanceDependency)
                {
                    if (dependency == null) continue;
                    dependency.linkInstanceFillerImage.fillAmount = 1;
                }
                
                // An owned card's level is at least 1; a higher level is kept.
                abilityCardInstanceData.CardLevel = Mathf.Max(abilityCardInstanceData.CardLevel, 1);

                unlocked = true;
            }
            else
            {
                // Each label is null-checked because a slot may have only some of them.
                if (slotPrefabReferences.textType2_1 != null)
                {
                    slotPrefabReferences.textType2_1.text = string.Empty;
                }
                
                if (slotPrefabReferences.textType2_2 != null)
                {
                    slotPrefabReferences.textType2_2.text = string.Empty;
                }

                if (slotPrefabReferences.textType1 != null)
                {
                    slotPrefabReferences.textType1.text = string.Empty;
                }
                
                if (slotPrefabReferences.cardImageReference != null)
                {
                    slotPrefabReferences.cardImageReference.sprite = slotInstanceReferences.cardSpriteOff;
                }
                
                if (slotInstanceReferences.animator != null)
                {
                    slotInstanceReferences.animator.SetBool("IsUnlocked", false);
                }

                // A normal slot whose card is gone can be bought again; an elite slot's unlock
                // comes from its dungeon.
                if (typeClass != "Elite") unlocked = false;
            }
        }
        else
        {
            // Reached only when the ability request returns null; the slot is left as it was apart
            // from the lit state for elite slots.
            Debug.Log("There is an issue with this slot " + slotInstanceReferences.abilityCard + ", no access to save data or no card of this type found on save data\n");
        }
    }

    public void ClickLogic()
    {
        // Broadcast first, which moves the selection marker under this slot and makes it the
        // target of later quantity, level and dependency requests.
        EventManager.EventManager.Invoke<Transform>(DeckBuilderTopics.ChangeSelectedSlot, gameObject.transform);

        if (typeClass == "Elite")
        {
            // A locked elite slot shows the Locked card; the quantity is -1 when there is no data,
            // and the flag passed is true.
            EventManager.EventManager.Invoke<AbilityCardEnum>(DeckBuilderTopics.UpdateCardVisibilityFeedbackRequest,
                unlocked
                    ? slotInstanceReferences.abilityCard
                    : AbilityCardEnum.Locked);

            EventManager.EventManager.Invoke<int, bool>(
                DeckBuilderTopics.UpdateCardQuantityFeedback,
                abilityCardInstanceData == null ? -1 : abilityCardInstanceData.EquippedQuantity,
                true);
        }
        else
        {
            // A non-elite slot always shows its card, with its owned quantity or -1 if it is not
            // owned, and the flag passed is false.
            EventManager.EventManager.Invoke<AbilityCardEnum>(DeckBuilderTopics.UpdateCardVisibilityFeedbackRequest,
                abilityCard_NEW);
            
            
            List<AbilityCardInstanceData> opCARD = EventManager.EventManager.Invoke<PlayerAbilities>(Topic.
                         PlayerAbilitiesReferenceRequest).AbilityCardOwned;
           
            AbilityCardInstanceData thisCard = opCARD.Find(data => data.AbilityCardEnum == abilityCard_NEW);
            
            EventManager.EventManager.Invoke<int,bool>(
                DeckBuilderTopics.UpdateCardQuantityFeedback, thisCard == null ? -1 : thisCard.EquippedQuantity, false);
            
            // Since && binds tighter than ||, the button is enabled only for a locked slot that
            // has no prerequisites or exactly one prerequisite that is unlocked; for example, a
            // locked slot with two unlocked prerequisites still gets the button disabled.
            if (!unlocked 
                && (slotInstanceDependency == null || slotInstanceDependency.Length == 0) 
                || (!unlocked 
                    && (slotInstanceDependency != null && slotInstanceDependency.Length == 1) 
                    && slotInstanceDependency[0].slotIdentifier.unlocked))
            {
                EventManager.EventManager.Invoke(DeckBuilderTopics.EnableSkillPointUpgradeButton);
            }
            else
            {
                EventManager.EventManager.Invoke(DeckBuilderTopics.DisableSkillPointUpgradeButton);
            }
        }
    }
}
