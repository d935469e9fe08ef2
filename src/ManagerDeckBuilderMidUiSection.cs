/*
 * Keeps the shared player ability data in step with deck-builder actions and tracks which class
 * panel is open. PreInitialization fetches the PlayerAbilities object through the event manager
 * and stores a deep clone as a snapshot. ResetDeck copies the snapshot's values back onto the live
 * object, while ResetSkillPointsUpdate charges gold, empties the owned cards, refunds every point
 * and asks all graphics to rebuild. Each panel-open listener first runs the close action recorded
 * for the current panel, then records the new one, so the lookup table built in Initialization has
 * to exist before any open request arrives.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using EventManager = Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;
using UnityEngine.UI;
using Package.CustomLibrary;
using Random = System.Random;

public class ManagerDeckBuilderMidUiSection : ManagerBaseClass
{
    public RepoDeckBuilderMidUiSection repoDeckBuilderClassPanels;
    
    /// <summary>
    /// Starts at None, so the first open request runs the None entry, which only logs in debug
    /// mode.
    /// </summary>
    private DeckBuilderPanel currentClassPanel = DeckBuilderPanel.None;
    /// <summary>
    /// Maps each panel to the request that closes it; the open listeners index it with
    /// currentClassPanel, so any value they can store needs an entry here or the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<DeckBuilderPanel, Action> panelManipulationDatabase;
    
    /// <summary>
    /// The object the ability request returned at PreInitialization; the AbilityUnlocked and
    /// skill-point reset listeners edit it directly.
    /// </summary>
    private PlayerAbilities playerAbilities;
    /// <summary>
    /// Snapshot taken once, before any deck edits in this scene; ResetDeck restores from it.
    /// </summary>
    public PlayerAbilities playerAbilitiesBackupCopy;

    protected override void PreInitialization()
    {
        base.PreInitialization();
        playerAbilities = EventManager.EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest);
        // A deep clone, so later edits to the live owned list or counters do not alter the
        // snapshot.
        playerAbilitiesBackupCopy = playerAbilities.DeepClone();
    }

    protected override void AddEvents()
    {
        EventManager.EventManager.AddEvent(DeckBuilderTopics.Deselection);
        
        EventManager.EventManager.AddEvent<AbilityCardInstanceData>(DeckBuilderTopics.AbilityUnlocked, TopicType.Event);

        EventManager.EventManager.AddEvent(DeckBuilderTopics.ResetSkillPointsUpdate);
        EventManager.EventManager.AddEvent(DeckBuilderTopics.ReInitializeAbilityGraphics);
        
        EventManager.EventManager.AddEvent(MidUiSectionTopics.ResetDeck);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        
        EventManager.EventManager.AddListener<AbilityCardInstanceData>(DeckBuilderTopics.AbilityUnlocked, 
            _abilityToAdd =>
            {
                // Appends the unlocked card's data object itself, so later edits made through the
                // slot that sent it also show up in this list.
                playerAbilities.AbilityCardOwned.Add(_abilityToAdd);
            });

        EventManager.EventManager.AddListener(DeckBuilderTopics.ResetSkillPointsUpdate,
            () =>
            {
                // Deselection runs first, so the selected slot's highlight is cleared and the
                // selection reference dropped before its data is wiped.
                EventManager.EventManager.Invoke(DeckBuilderTopics.Deselection);

                PlayerEconomy playerEconomy = EventManager.EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest);
                
                // Takes the reset price from the gold; for example 500 gold with a price of 200
                // leaves 300.
                playerEconomy.CurrentGold -= playerEconomy.GoldNeededToResetAbilities;
                // Refunds every point: with 10 total and 7 spent, free becomes 10 and spent 0.
                playerAbilities.FreeAbilityPoints = playerAbilities.TotalAbilityPoints;
                playerAbilities.SpentAbilityPoints = 0;
                playerAbilities.TotalEquippedCards = 0;
                playerAbilities.AbilityCardOwned.Clear();
                // Clear empties the list and TrimExcess then releases its spare capacity.
                playerAbilities.AbilityCardOwned.TrimExcess();
                
                // Slots and the total counter rebuild from the now empty owned list.
                EventManager.EventManager.Invoke(DeckBuilderTopics.ReInitializeAbilityGraphics);
            });
        
        EventManager.EventManager.AddListener(MidUiSectionTopics.ResetDeck,
            () =>
            {
                // This assigns a copy of the backup's list, so edits made after a ResetDeck leave
                // the backup as it was and a second ResetDeck returns to the first snapshot.
                EventManager.EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).AbilityCardOwned = playerAbilitiesBackupCopy.DeepClone().AbilityCardOwned;
                // Point counters are plain values and are copied straight from the snapshot; each
                // line requests the live object again.
                EventManager.EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).FreeAbilityPoints = playerAbilitiesBackupCopy.FreeAbilityPoints;
                EventManager.EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).SpentAbilityPoints = playerAbilitiesBackupCopy.SpentAbilityPoints;
                EventManager.EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).TotalAbilityPoints = playerAbilitiesBackupCopy.TotalAbilityPoints;
                EventManager.EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).TotalEquippedCards = playerAbilitiesBackupCopy.TotalEquippedCards;
            });
    }

    protected override void Initialization()
    {
        // Every close action only raises a request; the actual hiding is left to whatever listens
        // to those topics.
        panelManipulationDatabase = new Dictionary<DeckBuilderPanel, Action>
        {
            {
                DeckBuilderPanel.Warrior, () =>
                {
                    EventManager.EventManager.Invoke(DeckBuilderTopics.CloseWarriorPanelRequest);
                }
            },

            {
                DeckBuilderPanel.Rogue, () =>
                {
                    EventManager.EventManager.Invoke(DeckBuilderTopics.CloseRoguePanelRequest);
                }
            },
            {
                DeckBuilderPanel.Mage, () =>
                {
                    EventManager.EventManager.Invoke(DeckBuilderTopics.CloseMagePanelRequest);
                }
            },
            {
                DeckBuilderPanel.Support, () =>
                {
                    EventManager.EventManager.Invoke(DeckBuilderTopics.CloseSupportPanelRequest);
                }
            },
            {
                DeckBuilderPanel.Epic, () =>
                {
                    EventManager.EventManager.Invoke(DeckBuilderTopics.CloseEpicPanelRequest);
                }
            },
            {
                DeckBuilderPanel.None, () =>
                {
                    // None has no panel to close.
                    if(debugMode)
                        Debug.Log("No Previous Panel");
                }
            },
        };
    }
    protected override void AddListenersToExternalSceneEvents()
    {
        base.AddListenersToExternalSceneEvents();
        EventManager.EventManager.AddListener(DeckBuilderTopics.OpenWarriorPanelRequest,
            () =>
            {
                // Closes the recorded panel, then records Warrior. If Warrior is already current,
                // its close request is still sent before it is recorded again.
                panelManipulationDatabase[currentClassPanel]();
                currentClassPanel = DeckBuilderPanel.Warrior;
            });
        EventManager.EventManager.AddListener(DeckBuilderTopics.OpenMagePanelRequest,
            () =>
            {
                panelManipulationDatabase[currentClassPanel]();
                currentClassPanel = DeckBuilderPanel.Mage;
            });
        EventManager.EventManager.AddListener(DeckBuilderTopics.OpenRoguePanelRequest,
            () =>
            {
                panelManipulationDatabase[currentClassPanel]();
                currentClassPanel = DeckBuilderPanel.Rogue;
            });
        EventManager.EventManager.AddListener(DeckBuilderTopics.OpenSupportPanelRequest,
            () =>
            {
                panelManipulationDatabase[currentClassPanel]();
                currentClassPanel = DeckBuilderPanel.Support;
            });
        EventManager.EventManager.AddListener(DeckBuilderTopics.OpenEpicPanelRequest,
            () =>
            {
                panelManipulationDatabase[currentClassPanel]();
                currentClassPanel = DeckBuilderPanel.Epic;
            });
    }
}
