/*
 * Shows how many card copies are equipped, out of 20, and stores that sum on the shared
 * PlayerAbilities. Initialization and Reinitialize do the same sum over the owned cards;
 * Reinitialize runs on TotalQuantityFeedbackUpdateRequest and on ReInitializeAbilityGraphics.
 * DeckComplete answers from the stored total, so it is current only after one of these recounts.
 */
using System.Collections.Generic;
using EventManager = Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;

public class ManagerDeckBuilderTotalCardQuantity : ManagerBaseClass
{
    public RepoDeckBuilderTotalCardQuantity repoDeckBuilderTotalCardQuantity;
    
    /// <summary>
    /// Suffix appended to the count, so 14 shows as "14/20"; the 20 checked in DeckComplete is a
    /// separate literal.
    /// </summary>
    private const string maxEquippedCards = "/20";

    protected override void AddEvents()
    {
        EventManager.EventManager.AddEvent(DeckBuilderTopics.TotalQuantityFeedbackUpdateRequest);
        EventManager.EventManager.AddEvent<bool>(TotalCardQuantityTopics.DeckComplete, TopicType.Function);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        
        EventManager.EventManager.AddListener(DeckBuilderTopics.TotalQuantityFeedbackUpdateRequest, Reinitialize);
        
        EventManager.EventManager.AddListener<bool>(TotalCardQuantityTopics.DeckComplete, 
            () =>
            {
                // Reads the stored total, which Initialization and Reinitialize set along with the
                // text.
                return EventManager.EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).TotalEquippedCards == 20;
            });
    }

    protected override void Initialization()
    {
        List<AbilityCardInstanceData> playerAbilities =
            EventManager.EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).AbilityCardOwned;


        // Sums EquippedQuantity across the owned cards; cards equipped 3, 2 and 0 times give 5 and
        // the label "5/20", while an empty list gives "0/20".
        int totalCards = 0;

        for (int index = 0; index < playerAbilities.Count; index++)
        {
            totalCards += playerAbilities[index].EquippedQuantity;
        }

        repoDeckBuilderTotalCardQuantity.text.text = totalCards + maxEquippedCards;
        EventManager.EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).TotalEquippedCards = totalCards;
    }

    protected override void AddListenersToExternalSceneEvents()
    {
        base.AddListenersToExternalSceneEvents();
        
        EventManager.EventManager.AddListener(DeckBuilderTopics.ReInitializeAbilityGraphics, Reinitialize);
    }

    /// <summary>
    /// Recounts equipped copies across all owned cards to refresh the label and the stored total.
    /// </summary>
    void Reinitialize()
    {
        List<AbilityCardInstanceData> playerAbilities =
            EventManager.EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).AbilityCardOwned;

	
        // Same sum as in Initialization, so the label and the stored total match after any
        // graphics rebuild.
        int totalCards = 0;

        for (int index = 0; index < playerAbilities.Count; index++)
        {
            totalCards += playerAbilities[index].EquippedQuantity;
        }

        repoDeckBuilderTotalCardQuantity.text.text = totalCards + maxEquippedCards;
        EventManager.EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).TotalEquippedCards = totalCards;
    }
}
