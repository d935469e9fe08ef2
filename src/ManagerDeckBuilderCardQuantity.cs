/*
 * Drives the minus and plus buttons and the quantity label for the currently selected deck slot.
 * The UpdateCardQuantityFeedback event stores the slot's count and picks one of three paths: block
 * everything, elite feedback or normal feedback. Each button click changes the slot count and
 * reports it through UpdateSlotQuantityData. It also changes PlayerAbilities.TotalEquippedCards by
 * the same step, requests a total refresh, and re-runs whichever feedback method ran last. Button
 * state is never set directly by the feedback methods; they raise the Enable/Disable topics, and
 * the listeners registered here set interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using Package.EventManager;

public class ManagerDeckBuilderCardQuantity : ManagerBaseClass
{
    public RepoDeckBuilderCardQuantity repoDeckBuilderCardQuantity;
    /// <summary>
    /// Records which feedback method ran last: "Elite" after UpdateEliteFeedback, empty after
    /// UpdateFeedback. The click handlers read it to repeat the same rules; while it is still null,
    /// clicks fall through to UpdateFeedback.
    /// </summary>
    private string temp_elite;
    /// <summary>
    /// Holds the selected slot's copy count, or -1 when no slot is selected.
    /// </summary>
    private int quantitySlotSelected = -1;

    #region Unity Functions
    #region Dependency Routine
    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.AddEvent(DeckBuilderTopics.EnableMinusButton);
        EventManager.AddEvent(DeckBuilderTopics.DisableMinusButton);
        EventManager.AddEvent(DeckBuilderTopics.EnablePlusButton);
        EventManager.AddEvent(DeckBuilderTopics.DisablePlusButton);
        EventManager.AddEvent<int, bool>(DeckBuilderTopics.UpdateCardQuantityFeedback);
    }
    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.AddListener(DeckBuilderTopics.EnableMinusButton, delegate { repoDeckBuilderCardQuantity.minusButton.interactable = true; });
        EventManager.AddListener(DeckBuilderTopics.DisableMinusButton, delegate { repoDeckBuilderCardQuantity.minusButton.interactable = false; });

        EventManager.AddListener(DeckBuilderTopics.EnablePlusButton, delegate { repoDeckBuilderCardQuantity.plusButton.interactable = true; });
        EventManager.AddListener(DeckBuilderTopics.DisablePlusButton, delegate { repoDeckBuilderCardQuantity.plusButton.interactable = false; });
        // The int is the selected slot's current count, with -1 meaning nothing is selected; the
        // bool chooses elite rules over normal rules.
        EventManager.AddListener<int, bool>(DeckBuilderTopics.UpdateCardQuantityFeedback, delegate (int _currentQuantity, bool _isElite)
        {
            quantitySlotSelected = _currentQuantity;

            if (quantitySlotSelected == -1)
            {
                BlockInteraction();
            }
            else if (_isElite)
            {
                UpdateEliteFeedback();
            }
            else
            {
                UpdateFeedback();
            }
        });
    }
    protected override void Initialization()
    {
        repoDeckBuilderCardQuantity.minusButton.onClick.AddListener(delegate
        {
            // Both feedback methods disable minus when the count is 0, so this decrement is not
            // reached from 0 through the button.
            quantitySlotSelected--;
            EventManager.Invoke(DeckBuilderTopics.UpdateSlotQuantityData, quantitySlotSelected);
            // The deck total moves in step with the slot. For example, a slot going from 3 to 2
            // lowers the total by one.
            EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).TotalEquippedCards--;
            EventManager.Invoke(DeckBuilderTopics.TotalQuantityFeedbackUpdateRequest);
            // Reuses the rule set chosen by the last feedback call, so an elite slot stays under
            // elite limits after each click.
            if(temp_elite == "Elite")
            {
                UpdateEliteFeedback();
            }
            else
            {
                UpdateFeedback();
            }
        });
        repoDeckBuilderCardQuantity.plusButton.onClick.AddListener(delegate
        {
            quantitySlotSelected++;
            EventManager.Invoke(DeckBuilderTopics.UpdateSlotQuantityData, quantitySlotSelected);
            EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).TotalEquippedCards++;
            EventManager.Invoke(DeckBuilderTopics.TotalQuantityFeedbackUpdateRequest);
            if (temp_elite == "Elite")
            {
                UpdateEliteFeedback();
            }
            else
            {
                UpdateFeedback();
            }
        });
        // Starts with both buttons disabled and the label empty until a slot is selected.
        BlockInteraction();
    }
    protected override void AddListenersToExternalSceneEvents()
    {
        base.AddListenersToExternalSceneEvents();
        EventManager.AddListener(DeckBuilderTopics.Deselection, delegate
        {
            BlockInteraction();
        });
    }
    #endregion
    #endregion

    #region Functions
    /// <summary>
    /// Goes through the Disable topics rather than the buttons, so the listeners above are what
    /// actually set interactable to false.
    /// </summary>
    private void BlockInteraction()
    {
        EventManager.Invoke(DeckBuilderTopics.DisableMinusButton);
        EventManager.Invoke(DeckBuilderTopics.DisablePlusButton);
        repoDeckBuilderCardQuantity.quantityText.text = string.Empty;
    }

    private void UpdateFeedback()
    {
        temp_elite = string.Empty;
        if (quantitySlotSelected == 0)
        {
            EventManager.Invoke(DeckBuilderTopics.DisableMinusButton);
        }
        else
        {
            EventManager.Invoke(DeckBuilderTopics.EnableMinusButton);
        }
        // The deck holds at most 20 cards in total. For example, at a total of 19, a plus click
        // raises it to 20, and this call then disables plus.
        if(EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).TotalEquippedCards == 20)
        {
            EventManager.Invoke(DeckBuilderTopics.DisablePlusButton);
        }
        else
        {
            EventManager.Invoke(DeckBuilderTopics.EnablePlusButton);
        }

        repoDeckBuilderCardQuantity.quantityText.text = quantitySlotSelected.ToString();
    }

    private void UpdateEliteFeedback()
    {
        temp_elite = "Elite";
        // An elite slot holds at most one copy through these buttons. At 0, plus is enabled unless
        // the deck total is 20. At 1 or more, plus is disabled and minus is enabled.
        if (quantitySlotSelected == 0)
        {
            EventManager.Invoke(DeckBuilderTopics.DisableMinusButton);
            // Plus is disabled first and re-enabled only when the total is below the 20-card cap.
            EventManager.Invoke(DeckBuilderTopics.DisablePlusButton);
            if (EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).TotalEquippedCards != 20)
            {
                EventManager.Invoke(DeckBuilderTopics.EnablePlusButton);
            }
        }
        else
        {
            EventManager.Invoke(DeckBuilderTopics.DisablePlusButton);
            EventManager.Invoke(DeckBuilderTopics.EnableMinusButton);
        }
        
        repoDeckBuilderCardQuantity.quantityText.text = quantitySlotSelected.ToString();
    }
    #endregion
}
