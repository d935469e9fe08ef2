/*
 * Runs a six-slot vendor panel. On startup it restores the six saved vendor cards or rolls a new
 * set, flips them into the slots and blocks the ones already sold. CheckGoldAndCostsCO rebinds
 * every slot click against the current gold: an affordable slot opens its confirm panel through
 * ShowConfirm, and any other slot just closes all confirms. Confirming a purchase marks the entry
 * sold, saves the shop data, adds the card to the owned list and runs the gold check again. Shop
 * and economy state is reached only through EventManager topics.
 */
using DG.Tweening;
using Package.CustomLibrary;
using Package.EventManager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ManagerInventoryShop_Shop : ManagerBaseClass
{
    public int resetCost;

    RepoInventoryShop_Shop repo;

    protected override void PreInitialization()
    {
        base.PreInitialization();

        repo = GetComponent<RepoInventoryShop_Shop>();

        //listeners for the confirm button
        for (int i = 0; i < repo.slots.Length; i++)
        {
            // Copy of the loop index for the closures. The for variable is shared across
            // iterations, so capturing i itself would give every listener the value it holds after
            // the loop ends.
            int x = i;
            repo.slots[i].confirm.button.onClick.AddListener(() =>
            {
                // VendorCards is indexed by slot, so entry x must be the card shown in slot x.
                // Initialization and GetRandomCards both fill slots in list order.
                EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).VendorCards[x].Sold = true;
                EventManager.Invoke<GameDataFileName>(Topic.SaveSpecificGameData, GameDataFileName.InventoryShopData);
                // The owned list is changed on a deep copy and then assigned back as a whole at
                // the assignment below.
                List<EquipmentCardInstanceData> cards = UtilitiesGen.DeepClone(EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentCardOwned);
                // The displayed card is the first child of the slot's cardParent.
                EquipmentCard card = repo.slots[x].cardParent.GetChild(0).GetComponent<EquipmentCard>();
                cards.Add(card.instanceData);
                // The price is negated for the gold feedback, so a card priced 120 sends -120.
                EventManager.Invoke(InventoryShop_Gold.StartGoldVariationFeedback, -card.economyData.priceValue, true);
                EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentCardOwned = cards;

                ShowConfirm(null);

                UtilitiesUI.ObjectActivation(repo.slots[x].boughtCanvasGroup, ConstantValues.FADEINTIME, 0, 0);

                EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
                EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);
                repo.slots[x].button.interactable = false;

                StartCoroutine(CheckGoldAndCostsCO());
            });

            // Tapping the bought overlay of a sold slot only resets the stats text and closes
            // every confirm.
            repo.slots[i].boughtCanvasGroup.gameObject.GetComponent<Button>().onClick.AddListener(() =>
            {
                EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
                EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);

                ShowConfirm(null);
            });
        }

        //listeners for reset button
        repo.resetButton.onClick.AddListener(() =>
        {
            EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
            EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);

            ShowConfirm(null);

            //if we don't have enough gold, do nothing
            if (EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).CurrentGold < resetCost)
                return;

            // This only asks for the reset confirmation panel. The reshuffle itself runs when
            // ShopTopics.ResetVendorCards is invoked.
            EventManager.Invoke(InventoryShop_ConfirmReset_Topics.FadeInShopPanelRequest);
            EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.SelectionConfirm);
        });

        //listeners for the escape buttons
        for (int i = 0; i < repo.escapeButtonsParent.childCount; i++)
        {
            repo.escapeButtonsParent.GetChild(i).GetComponent<Button>().onClick.AddListener(() =>
            {
                EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
                EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);

                ShowConfirm(null);
            });
        }
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.AddEvent(ShopTopics.ResetVendorCards, true);
        EventManager.AddEvent(ShopTopics.CheckGoldAndRefresh, true);
        EventManager.AddEvent(ShopTopics.HideConfirms, true);

        // A function topic, so other components can read resetCost through GetResetCostRequest.
        EventManager.AddEvent<int>(ShopTopics.GetResetCostRequest, TopicType.Function, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener(ShopTopics.ResetVendorCards, () =>
        {
            StartCoroutine(ResetVendorCardsCO());
        });

        EventManager.AddListener(ShopTopics.CheckGoldAndRefresh, () =>
        {
            StartCoroutine(CheckGoldAndCostsCO());
        });

        EventManager.AddListener(ShopTopics.HideConfirms, () =>
        {
            ShowConfirm(null);
        });

        EventManager.AddListener<int>(ShopTopics.GetResetCostRequest, () =>
        {
            return resetCost;
        });
    }

    protected override void Initialization()
    {
        base.Initialization();

        //randomize slot rotations
        for (int i = 0; i < 6; i++)
        {
            Vector3 rotation = repo.slots[i].slot.localEulerAngles;
            // Tilts each slot by a random z angle between -1 and 1 degrees.
            rotation.z = Random.Range(-1f, 1f);
            repo.slots[i].slot.localEulerAngles = rotation;
        }

        List<EquipmentCardInstanceData> data = EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).VendorCards;
        List<GameObject> inventory = null;
        // Exactly six saved entries are restored by prefab name. Any other count, such as an empty
        // list, rolls a fresh set, and that also replaces VendorCards.
        if (data.Count.Equals(6))
        {
            inventory = new List<GameObject>();
            for (int i = 0; i < data.Count; i++)
                inventory.Add(EventManager.Invoke<GameObject, System.Enum>(Topic.CardPrefabRequest, data[i].Name));
        }
        else
        { 
            inventory = GetRandomCards();
        }

        for (int i = 0; i < inventory.Count; i++)
        {
            // Card i is flipped into slot i, keeping list order equal to slot order.
            EventManager.Invoke(EffectTopics.FlipAndChangeInventoryCardRequest, new RotationCardsParameterClass("Shop", inventory[i], repo.slots[i].slot, RotationDirection.Right, false, false));
        }

        repo.resetButton.GetComponentInChildren<Text>().text = "Reset: " + resetCost;

        //set not available for cards already bought
        UtilitiesGen.CallMethod(1f, () =>
        {
            for (int i = 0; i < 6; i++)
            {
                if (EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).VendorCards[i].Sold)
                {
                    UtilitiesUI.ObjectActivation(repo.slots[i].boughtCanvasGroup, 0f, 0f, 0f);
                    repo.slots[i].button.interactable = false;
                }
            }
        });
    }

    /// <summary>
    /// Hides every bought overlay over 0.3 s and waits 0.5 s of real time, which ignores timeScale.
    /// It then rolls new cards, flips all of them the same way, waits 0.7 s and runs the gold
    /// check, which re-enables UI interactions at its end.
    /// </summary>
    IEnumerator ResetVendorCardsCO()
    {
        for (int i = 0; i < 6; i++)
            UtilitiesUI.ObjectDeactivation(repo.slots[i].boughtCanvasGroup, 0f, 0.3f);

        yield return new WaitForSecondsRealtime(0.5f);

        List<GameObject> newRandomCards = GetRandomCards();

        // The integer Random.Range excludes its upper bound, so this yields 0 or 1. A 0 picks Left
        // and a 1 picks Right.
        int nRandom = Random.Range(0,2);
        RotationDirection temp_rotation = RotationDirection.Right;
        if (nRandom.Equals(0))
            temp_rotation = RotationDirection.Left;
        else
            temp_rotation = RotationDirection.Right;

        for (int i = 0; i < newRandomCards.Count; i++)
        {
            EventManager.Invoke(EffectTopics.FlipAndChangeInventoryCardRequest, new RotationCardsParameterClass("Shop", newRandomCards[i], repo.slots[i].slot, temp_rotation, false, false));
        }

        yield return new WaitForSecondsRealtime(0.7f);

        yield return StartCoroutine(CheckGoldAndCostsCO());
    }

    /// <summary>
    /// Re-enables all six slot buttons, then classifies each card by price against the gold read
    /// once at the start. With 100 gold a card costing 100 counts as affordable (&gt;=) and one
    /// costing 101 does not. After the reset label colour is set, it waits 0.3 s of real time and
    /// re-enables UI interactions.
    /// </summary>
    IEnumerator CheckGoldAndCostsCO()
    {
        for (int i = 0; i < 6; i++)
            repo.slots[i].button.interactable = true;

        int currentGold = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).CurrentGold;

        for (int i = 0; i < 6; i++)
        {
            EquipmentCard card = repo.slots[i].cardParent.GetChild(0).GetComponent<EquipmentCard>();

            Outline shadow = card.economyData.priceText.GetComponent<Outline>();
            // The outline is created once per price text with fixed settings and reused by later
            // calls, which only toggle it.
            if (shadow == null)
            {
                shadow = card.economyData.priceText.gameObject.AddComponent<Outline>();
                shadow.effectDistance = new Vector2(1.5f, 1.5f);
                shadow.effectColor = Color.black;
            }

            // Per-iteration copy of i for the click closure below.
            int temp_i = i;

            // Clears the previous binding so repeated calls leave one handler per slot.
            repo.slots[i].button.onClick.RemoveAllListeners();

            if (currentGold >= card.economyData.priceValue)
            {                
                card.economyData.priceText.color = Color.white;
                card.commonData.background.color = Color.white;
                repo.slots[i].button.onClick.AddListener(() =>
                {
                    EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.SelectionConfirm);
                    ShowConfirm(repo.slots[temp_i]);
                });

                shadow.enabled = false;
            }
            else
            {
                // Unaffordable cards fade to the tint over LerpColorCO's half second instead of
                // switching at once.
                StartCoroutine(LerpColorCO(card, GetColorFromHex("E77575FF")));

                repo.slots[i].button.onClick.AddListener(() =>
                {
                    EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
                    EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);

                    ShowConfirm(null);
                });

                shadow.enabled = true;
            }
        }

        // Only the reset label's colour shows whether the reset is affordable. The gold check for
        // the reset itself happens in the reset button listener.
        if (currentGold >= resetCost)
            repo.resetButton.GetComponentInChildren<Text>().color = Color.white;
        else
            repo.resetButton.GetComponentInChildren<Text>().color = Color.red;

        yield return new WaitForSecondsRealtime(0.3f);
        EventManager.Invoke(Topic.EnableUiInteractions);
    }

    //show a specific confirm button
    void ShowConfirm(RepoInventoryShop_Shop.SlotShop _slot)
    {
        for (int i = 0; i < repo.slots.Length; i++)
        {
            if (repo.slots[i].Equals(_slot))
            {
                UtilitiesUI.ObjectEnhancedActivation(repo.slots[i].confirm.canvasGroup, 1f, ConstantValues.FADEINTIME, 0.0f, 0.0f, 0.0f);

                EquipmentCardClass.BuffElementsClass elements = _slot.cardParent.GetChild(0).GetComponent<EquipmentCard>().buffsData;
                EquipmentCardClass.LogicBuffClass[] buffs = new EquipmentCardClass.LogicBuffClass[elements.elements.Count];

                for (int x = 0; x < elements.elements.Count; x++)
                    buffs[x] = elements.elements[x].logic;

                EventManager.Invoke(EquippedCards_Topics.StartComparison, buffs, _slot.cardParent.GetChild(0).GetComponent<EquipmentCard>().instanceData.Type);
            }
            else
            {
                UtilitiesUI.ObjectEnhancedDeactivation(repo.slots[i].confirm.canvasGroup, 1f, 0f, ConstantValues.FADEINTIME, 0.0f);
            }
        }
    }

    //get random cards
    List<GameObject> GetRandomCards()
    {
        List<EquipmentCardInstanceData> instanceData = new List<EquipmentCardInstanceData>();

        // Counts the unlocked dungeons. The count, not the index of the last unlocked one, is cast
        // to DungeonName, so two unlocked dungeons request (DungeonName)2.
        DungeonStatistic[] stats = EventManager.Invoke<PlayerData>(Topic.PlayerDataReferenceRequest).dungeonsStatistic;
        int dungeon = 0;
        for (int i = 0; i < stats.Length; i++)
        {
            if (!stats[i].Unlocked)
                continue;

            dungeon++;
        }

        List<GameObject> availableCards = EventManager.Invoke<List<GameObject>, DungeonName>(Topic.GetEquipmentCardsUntilSpecifiDungeonExcludingLegedariesRequest, (DungeonName)dungeon);

        List<GameObject> randomCards = new List<GameObject>();

        //take 6 available cards randomly
        for (int i = 0; i < 6; i++)
        {
            int j = Random.Range(0, availableCards.Count);
            randomCards.Add(availableCards[j]);
            availableCards.RemoveAt(j);
        }

        for (int i = 0; i < 6; i++)
        {
            EquipmentCardInstanceData o = randomCards[i].GetComponent<EquipmentCard>().instanceData;
            // Deep clones are stored so the vendor entries, and the Sold flags later set on them,
            // stay apart from the prefabs' instance data.
            instanceData.Add(UtilitiesGen.DeepClone(o));
        }

        // Replaces VendorCards in memory. Saving happens elsewhere, for example on purchase.
        EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).VendorCards = instanceData;
        return randomCards;
    }

    /// <summary>
    /// Does nothing if the background already has the target colour. Otherwise step grows by
    /// deltaTime/0.5 per frame, so the fade takes about half a second of scaled time. The price
    /// text goes from white to red and the background from white to the target, and both are then
    /// set to their final values.
    /// </summary>
    IEnumerator LerpColorCO(EquipmentCard _card, Color _targetColor)
    {
        float step = 0f;

        if (_card.commonData.background.color == _targetColor)
            yield break;

        while (step < 1f)
        {
            step += Time.deltaTime / 0.5f;
            _card.economyData.priceText.color = Color.Lerp(Color.white, Color.red, step);
            _card.commonData.background.color = Color.Lerp(Color.white, _targetColor, step);

            yield return null;
        }

        _card.economyData.priceText.color = Color.red;
        _card.commonData.background.color = _targetColor;
    }

    /// <summary>
    /// Accepts RRGGBB or RRGGBBAA with an optional '#', and alpha defaults to 255. For example,
    /// "#00FF0080" gives r 0, g 255, b 0, a 128.
    /// </summary>
    Color GetColorFromHex(string _hex)
    {
        _hex = _hex.Replace("#", string.Empty);

        byte r = byte.Parse(_hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(_hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(_hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        byte a = 255;
        if (_hex.Length.Equals(8))
            a = byte.Parse(_hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);

        return new Color32(r, g, b, a);
    }
}
