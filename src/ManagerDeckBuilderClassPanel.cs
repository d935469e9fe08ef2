/*
 * Shows and hides one class panel through the open and close topics set in the inspector. It also
 * lets other code select a slot by ability through simulateSlotSelectedEvent. The handler looks
 * the ability up in the repo's slotReference list, makes that slot the EventSystem selection and
 * runs its ClickLogic, as if the player had clicked it.
 */
using UnityEngine;
using Package.EventManager;
using Package.CustomLibrary;
using UnityEngine.EventSystems;

public class ManagerDeckBuilderClassPanel : ManagerBaseClass
{
    public RepoDeckBuilderClassPanel repoDeckBuilderWarrior;

    [Header("Settings")]
    public DeckBuilderTopics openPanelTopic;
    public DeckBuilderTopics closePanelTopic;
    public DeckBuilderTopics simulateSlotSelectedEvent;
    /// <summary>
    /// Identifies this panel; SlotEditInitializer reads it to pick the link filler sprite.
    /// </summary>
    public DeckBuilderPanel whatPanel;

    #region Unity Functions
    #region Dependency Routine
    protected override void AddEvents()
    {
        EventManager.AddEvent(openPanelTopic);
        EventManager.AddEvent(closePanelTopic);
        EventManager.AddEvent<AbilityCardEnum>(simulateSlotSelectedEvent);
    }
    
    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.AddListener(openPanelTopic, delegate
        {
            UtilitiesUI.ObjectActivation(repoDeckBuilderWarrior.canvasGroup, 0, 0, 0);
        });
        EventManager.AddListener(closePanelTopic, delegate
        {
            UtilitiesUI.ObjectDeactivation(repoDeckBuilderWarrior.canvasGroup, 0, 0);
        });
        EventManager.AddListener(simulateSlotSelectedEvent, delegate (AbilityCardEnum _abilitySelected)
        {
            // Find returns null when no slot holds the ability, so unknown abilities are ignored;
            // with duplicates, the first match is used.
            if(repoDeckBuilderWarrior.slotReference.Find(x => x.abilityCardEnum == _abilitySelected) != null)
            {
                SlotReference slot = repoDeckBuilderWarrior.slotReference.Find(x => x.abilityCardEnum == _abilitySelected);
                // Selection is set before ClickLogic so the UI selection state matches the
                // simulated click.
                EventSystem.current.SetSelectedGameObject(slot.slotIdentifier.gameObject);
                slot.slotIdentifier.ClickLogic();
            }
        });
    }
    #endregion
    #endregion
}
