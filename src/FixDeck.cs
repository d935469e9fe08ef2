using System.Collections.Generic;
using Package.EventManager;
using UnityEngine;
using UnityEngine.UI;

public class FixDeck : ManagerBaseClass
{
    public Transform[] abilityPanels;
    private const string stringToSearch = "Text Value Type 1";

    public void FixPlayerAbilities()
    {

        // This list is edited in place, so whatever holds AbilityCardOwned sees the rebuilt
        // contents.
        List<AbilityCardInstanceData> totalCard = EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).AbilityCardOwned;

        List<AbilityCardInstanceData> cardToBeKept = new List<AbilityCardInstanceData>();
        for (int i = 0; i < totalCard.Count; i++)
        {
            // Cards in the potion block (Antidote to SmallMp) and the elite block (SpiderInfection to
            // StoneSkin) are kept; every other card is dropped and re-created below from the slot texts.
            if ((totalCard[i].AbilityCardEnum >= AbilityCardEnum.Antidote && totalCard[i].AbilityCardEnum <= AbilityCardEnum.SmallMp) || (totalCard[i].AbilityCardEnum >= AbilityCardEnum.SpiderInfection && totalCard[i].AbilityCardEnum <= AbilityCardEnum.StoneSkin))
            {
                Debug.Log("Non cancello: " + totalCard[i].AbilityCardEnum);
                cardToBeKept.Add(totalCard[i]);
            }
        }

        // The list is cleared and refilled rather than replaced, because other code holds a
        // reference to it.
        totalCard.Clear();
        totalCard.TrimExcess();    

        totalCard.AddRange(cardToBeKept);


        SlotIdentifier slot = null;
        GameObject go;
        Text text = null;
        AbilityCardInstanceData cardToInsert = null;
        int val = -100;

        for (int i = 0; i < abilityPanels.Length; i++)
        {
            for (int j = 0; j < abilityPanels[i].childCount; j++)
            {
                slot = abilityPanels[i].GetChild(j).gameObject.GetComponent<SlotIdentifier>();
                if (!slot.unlocked)
                    continue;

                // Elite slots, and potion slots whose cards were already kept above, are not
                // re-added.
                if (slot.typeClass == "Elite") continue;

                if (slot.abilityCard_NEW >= AbilityCardEnum.Antidote && slot.abilityCard_NEW <= AbilityCardEnum.SmallMp)
                    continue; 

                go = slot.transform.Find(stringToSearch).gameObject; // text standard carta
                text = go.GetComponent<Text>();

                val = -100;
                // A slot whose text does not parse as an integer adds no card. A re-created card
                // keeps the level of the slot's card, with its equipped quantity taken from that text.
                if (int.TryParse(text.text, out val) && !val.Equals(-100))
                {
                    cardToInsert = new AbilityCardInstanceData(slot.abilityCard_NEW);
                    cardToInsert.CardLevel = slot.abilityCardInstanceData.CardLevel;
                    cardToInsert.EquippedQuantity = val;
                    totalCard.Add(cardToInsert);
                }
            }
        }

        // Only the PlayerAbilities data file is saved.
        EventManager.Invoke<PlayerDataFileName>(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerAbilities);
    }

    void Start()
    {
        List<AbilityCardInstanceData> totalCard = EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).AbilityCardOwned;
        int finalVal = 0;

        for (int i = 0; i < totalCard.Count; i++)
        {
            finalVal += totalCard[i].EquippedQuantity;
        }

        if (finalVal > 20) // SONO FINITE IN QUALCHE MODO CARTE EXTRA EQUIPAGGIATE. DISEQUIPAGGIA
        {
            // Every card is unequipped, not only the excess. The unlocked slot texts and the
            // stored total are then reset to match.
            for (int i = 0; i < totalCard.Count; i++)
            {
                totalCard[i].EquippedQuantity = 0;
            }

            SlotIdentifier[] slotAbilityInLevel = FindObjectsOfType<SlotIdentifier>();
            for (int i = 0; i < slotAbilityInLevel.Length; i++)
            {
                if (!slotAbilityInLevel[i].unlocked) continue;
                    
                slotAbilityInLevel[i].slotPrefabReferences.textType1.text = "0";
            }

            EventManager.Invoke<PlayerAbilities>(Topic.PlayerAbilitiesReferenceRequest).TotalEquippedCards = 0;
            // The deck builder is asked to refresh its total quantity display after the total is
            // zeroed.
            EventManager.Invoke(DeckBuilderTopics.TotalQuantityFeedbackUpdateRequest);
        }

    }
}
