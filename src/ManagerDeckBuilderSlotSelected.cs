/*
 * Tracks the deck-builder slot the player has selected and routes slot edits to it. Selecting a
 * slot reparents this object under that slot, sets animator layer 1 of the previous slot to weight
 * 0 and that of the new one to weight 1. The quantity, level-up and dependency handlers all act on
 * currentSlotIdentifier, so they rely on a ChangeSelectedSlot having come first; Deselection sets
 * the reference back to null.
 */
using EventManager = Package.EventManager;
using Package.EventManager.Implementation;
using Package.CustomLibrary;
using UnityEngine;

public class ManagerDeckBuilderSlotSelected : ManagerBaseClass
{
    /// <summary>
    /// Null until the first selection and again after each Deselection.
    /// </summary>
    private SlotIdentifier currentSlotIdentifier;
    
    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.EventManager.AddEvent<Transform>(DeckBuilderTopics.ChangeSelectedSlot, TopicType.Event);

        EventManager.EventManager.AddEvent<int>(DeckBuilderTopics.UpdateSlotQuantityData, TopicType.Event);
        EventManager.EventManager.AddEvent(DeckBuilderTopics.IncreaseAbilityLevel);

        EventManager.EventManager.AddEvent<bool>(DeckBuilderTopics.DependencyIsUnlocked, TopicType.Function);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.EventManager.AddListener<Transform>(DeckBuilderTopics.ChangeSelectedSlot,
            _parent =>
            {
                if(currentSlotIdentifier != null && currentSlotIdentifier.slotInstanceReferences.animator != null)
                    currentSlotIdentifier.slotInstanceReferences.animator.SetLayerWeight(1,0);
                
                gameObject.transform.SetParent(_parent);
                // The new parent has to carry a SlotIdentifier; otherwise GetComponent returns
                // null and the next line throws.
                currentSlotIdentifier = gameObject.transform.parent.gameObject.GetComponent<SlotIdentifier>();
                
                if(currentSlotIdentifier.slotInstanceReferences.animator != null)
                    currentSlotIdentifier.slotInstanceReferences.animator.SetLayerWeight(1,1);
            });

        EventManager.EventManager.AddListener<int>(DeckBuilderTopics.UpdateSlotQuantityData,
            _newQuantity =>
            {
                // The slot's data object is the same instance as the entry in the owned list, when
                // ReInitializeSlot or UnlockAbility supplied it, so the new quantity reaches the
                // saved abilities too.
                currentSlotIdentifier.abilityCardInstanceData.EquippedQuantity = _newQuantity;
                currentSlotIdentifier.UpdateTextFeedback();
            });

        EventManager.EventManager.AddListener(DeckBuilderTopics.IncreaseAbilityLevel,
            () =>
            {
                // UnlockAbility swaps in new card data first, so the text update shows its reset
                // values.
                currentSlotIdentifier.UnlockAbility();
                currentSlotIdentifier.UpdateTextFeedback();
            });


        // Returns false as soon as any prerequisite slot is locked, otherwise the selected slot's
        // own flag; for example, with two prerequisites where the second is locked, the answer is
        // false.
        EventManager.EventManager.AddListener<bool>(DeckBuilderTopics.DependencyIsUnlocked, () =>
        {
            foreach (var slotInstanceDependency in currentSlotIdentifier.slotInstanceDependency)
            {
                if (!slotInstanceDependency.slotIdentifier.unlocked)
                    return false;
            }

            return currentSlotIdentifier.unlocked;
        });
    }

    protected override void AddListenersToExternalSceneEvents()
    {
        base.AddListenersToExternalSceneEvents();
        EventManager.EventManager.AddListener(DeckBuilderTopics.Deselection,
            () =>
            {
                if(currentSlotIdentifier != null && currentSlotIdentifier.slotInstanceReferences.animator != null)
                    currentSlotIdentifier.slotInstanceReferences.animator.SetLayerWeight(1,0);
                
                currentSlotIdentifier = null;
            });
    }
}
