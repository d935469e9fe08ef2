/*
 * Drives the floating panel that appears over a selected inventory card and offers equip and sell
 * actions, each guarded by a tick and cross confirmation pair. Other objects reach it only through
 * EventManager topics, which AddEvents registers before AddListeners attaches the handlers. The
 * selected slot lives in repo.fields.selectedSlot and is read back through the GetSelectedCard
 * topic. Its name is then joined with a topic name to reach that slot's RectTransform and the
 * EquipmentCard under it. Confirming a sale rewrites the matching PlayerEconomy entry, saves it,
 * marks the card as sold and hides the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;

public class ManagerInventoryShop_PanelSelectedCard : ManagerBaseClass
{
    #region Properties

    /// <summary>
    /// Found on the same GameObject in PreInitialization; every later method reads its references
    /// and state through it.
    /// </summary>
    private RepoInventoryShop_PanelSelectedCard repo;
    /// <summary>
    /// Sign applied to the copied slot z rotation: 1 keeps it and -1 mirrors it; it is set only by
    /// the two rotation listener topics.
    /// </summary>
    private int multiplierRotation;

    #endregion


    #region MonoBehaviour Callbacks

    protected override void PreInitialization()
    {
        base.PreInitialization();

        repo = GetComponent<RepoInventoryShop_PanelSelectedCard>();

        // Starts fully hidden with zero delay and zero duration, so the panel is not visible
        // before a card is selected.
        UtilitiesUI.ObjectDeactivation(repo.links.globalCanvasGroup, 0, 0);

        // None marks that no slot is selected; HidePanelSelectedCard tests for it before fading a
        // slot out.
        repo.fields.selectedSlot = InventoryShop_Slot_Instance.None;
        multiplierRotation = 1;
    }


    protected override void AddEvents()
    {
        base.AddEvents();

        // Function topic: takes a fade time and returns the fade-in coroutine, so the caller can
        // yield on it.
        EventManager.AddEvent<Coroutine, float>(SelectedCard_Topics.FadeInPanelRequest, TopicType.Function);
        EventManager.AddEvent<GameObject>(SelectedCard_Topics.MovePanel, TopicType.Event);

        EventManager.AddEvent<RectTransform>(SelectedCard_Topics.GetRectTransformRequest, TopicType.Function);
        EventManager.AddEvent<InventoryShop_Slot_Instance>(SelectedCard_Topics.GetSelectedCard, TopicType.Function);
        EventManager.AddEvent<InventoryShop_Slot_Instance>(SelectedCard_Topics.SetSelectedCard, TopicType.Event);
        EventManager.AddEvent<float>(SelectedCard_Topics.RemoveSelectedSlot, TopicType.Event);

        EventManager.AddEvent<RarityCard>(SelectedCard_Topics.SetBackgroundColor, TopicType.Event);

        // Parameterless topics whose listeners only flip multiplierRotation.
        EventManager.AddEvent(SelectedCard_Topics.SetPositiveRotationListener);
        EventManager.AddEvent(SelectedCard_Topics.SetNegativeRotationListener);
    }


    protected override void AddListeners()
    {
        base.AddListeners();

        // Rebuilds the panel for the slot already stored through SetSelectedCard, so
        // SetSelectedCard has to be invoked first.
        EventManager.AddListener(SelectedCard_Topics.FadeInPanelRequest, (float _fadeInTime) =>
        {
            ResetComponents();

            // The slot's RectTransform comes from a topic whose name joins the slot enum's name
            // with GetRectTransformRequest. The panel copies that slot's local rotation: a slot
            // tilted 4 degrees on z gives 4 after the positive listener and -4 after the negative
            // one.
            Vector3 newRotation = EventManager.Invoke<RectTransform>(EventManager.Invoke<InventoryShop_Slot_Instance>(SelectedCard_Topics.GetSelectedCard).ToString() + InventoryShop_Slot_Topics.GetRectTransformRequest).localEulerAngles;
            newRotation.z *= multiplierRotation;
            transform.localEulerAngles = newRotation;

            // Forced to alpha 0 before fading in, so a repeated request restarts the fade from
            // invisible.
            UtilitiesUI.ObjectDeactivation(repo.links.globalCanvasGroup, 0, 0);

            EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.CardSelection);

            return UtilitiesUI.ObjectActivation(repo.links.globalCanvasGroup, _fadeInTime);
        });

        EventManager.AddListener<GameObject>(SelectedCard_Topics.MovePanel, (GameObject _target) =>
        {
            UtilitiesUI.ObjectDeactivation(repo.links.globalCanvasGroup, 0, 0);

            // The offset is in world units and places the panel up and to the right of the target;
            // the panel stays hidden until a fade-in request.
            transform.position = _target.transform.position + new Vector3(0.55f, 0.55f);
        });


        EventManager.AddListener<RectTransform>(SelectedCard_Topics.GetRectTransformRequest, () =>
        {
            return repo.links.globalRectTransform;
        });

        EventManager.AddListener<InventoryShop_Slot_Instance>(SelectedCard_Topics.GetSelectedCard, () =>
        {
            return repo.fields.selectedSlot;
        });

        // Only stores the slot; nothing is shown until FadeInPanelRequest runs.
        EventManager.AddListener<InventoryShop_Slot_Instance>(SelectedCard_Topics.SetSelectedCard, (InventoryShop_Slot_Instance _slot) =>
        {
            repo.fields.selectedSlot = _slot;
        });

        EventManager.AddListener<float>(SelectedCard_Topics.RemoveSelectedSlot, HidePanelSelectedCard);


        // Uses the dictionary built in Initialization, so it must not run earlier; a rarity
        // outside its four keys throws KeyNotFoundException. Both action buttons and the panel
        // background take the same rarity color.
        EventManager.AddListener<RarityCard>(SelectedCard_Topics.SetBackgroundColor, (RarityCard _rarity) =>
        {
            repo.links.equipButton.image.color = repo.fields.dictionaryRarityColor[_rarity];
            repo.links.sellButton.image.color = repo.fields.dictionaryRarityColor[_rarity];
            repo.links.globalImage.color = repo.fields.dictionaryRarityColor[_rarity];
        });


        EventManager.AddListener(SelectedCard_Topics.SetPositiveRotationListener, () =>
        {
            multiplierRotation = 1;
        });

        EventManager.AddListener(SelectedCard_Topics.SetNegativeRotationListener, () =>
        {
            multiplierRotation = -1;
        });
    }


    protected override void Initialization()
    {
        base.Initialization();

        // Ziped together RarityCard and Colors
        repo.fields.dictionaryRarityColor = new Dictionary<RarityCard, Color>
        {
            { RarityCard.Common,        repo.links.colors.common    },
            { RarityCard.Rare,          repo.links.colors.rare      },
            { RarityCard.Epic,          repo.links.colors.epic      },
            { RarityCard.Legendary,     repo.links.colors.legendary }
        };

        // Every button under the buttons parent
        repo.links.buttons = new Button[repo.links.buttonsParent.childCount];

        // Each child of buttonsParent needs a Button component. The array length is the child
        // count at Initialization, so children added later are not wired.
        for (int i = 0; i < repo.links.buttons.Length; i++)
        {
            repo.links.buttons[i] = repo.links.buttonsParent.GetChild(i).GetComponent<Button>();

            // Any of these buttons closes the panel with a 0.1 second fade and clears the
            // comparison shown in the stats and on the equipped cards.
            repo.links.buttons[i].onClick.AddListener(delegate
            {
                HidePanelSelectedCard(0.1f);

                EventManager.Invoke(EquippedCards_Topics.HideAllCrossImages);
                EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
                EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);
            });
        }


        // First press of equip opens its tick and cross pair and previews the selected card's
        // buffs against the selected category; nothing is equipped yet.
        repo.links.equipButton.button.onClick.AddListener(delegate
        {
            EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.SelectionConfirm);

            StartCoroutine(ShowTickAndCrossImages(repo.links.equipButton));
            EventManager.Invoke(EquippedCards_Topics.HideAllCrossImages);

            // Buffs active of the selected equipableCard
            EquipmentCardClass.BuffElementsClass buffs = EventManager.Invoke<RectTransform>(EventManager.Invoke<InventoryShop_Slot_Instance>(SelectedCard_Topics.GetSelectedCard).ToString() + InventoryShop_Slot_Topics.GetRectTransformRequest).GetChild(0).GetComponent<EquipmentCard>().buffsData;
            // The buffs are read from the EquipmentCard on the first child of the slot's
            // RectTransform. Only each element's logic is passed to StartComparison, kept in the
            // order of buffs.elements.
            EquipmentCardClass.LogicBuffClass[] logic = new EquipmentCardClass.LogicBuffClass[buffs.elements.Count];

            for (int i = 0; i < buffs.elements.Count; i++)
                logic[i] = buffs.elements[i].logic;

            EventManager.Invoke(EquippedCards_Topics.StartComparison, logic, EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).SelectedCategory);
        });

        // Cancelling equip collapses the pair back to the label and restores the stats display.
        repo.links.equipButton.noButton.button.onClick.AddListener(delegate
        {
            EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.Cancel);

            StartCoroutine(HideTickAndCrossImages(repo.links.equipButton));
            EventManager.Invoke(EquippedCards_Topics.HideAllCrossImages);

            EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
            EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);
        });

        repo.links.equipButton.yesButton.button.onClick.AddListener(delegate
        {
            EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.EquipSound);

            EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
            EventManager.Invoke(EquippedCards_Topics.HideAllCrossImages);

            // Must run before HidePanelSelectedCard below, which resets selectedSlot to None and
            // would break this slot lookup.
            EventManager.Invoke(EquippedCards_Topics.EquipCard, EventManager.Invoke<RectTransform>(EventManager.Invoke<InventoryShop_Slot_Instance>(SelectedCard_Topics.GetSelectedCard).ToString() + InventoryShop_Slot_Topics.GetRectTransformRequest).GetChild(0).GetComponent<EquipmentCard>());
            
            HidePanelSelectedCard(0.1f);
        });


        // First press of sell opens its own tick and cross pair.
        repo.links.sellButton.button.onClick.AddListener(delegate
        {
            EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.SelectionConfirm);

            StartCoroutine(ShowTickAndCrossImages(repo.links.sellButton));
            EventManager.Invoke(EquippedCards_Topics.HideAllCrossImages);

            // An equipped card is compared against an empty buff array, which previews the stats
            // without it. An unequipped card changes no stats, so the display is only reset. The
            // slot's integer value goes to GetDataCard to find the owned entry.
            if (GetDataCard((int)repo.fields.selectedSlot).Equipped)
                EventManager.Invoke(EquippedCards_Topics.StartComparison, new EquipmentCardClass.LogicBuffClass[] { }, EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).SelectedCategory);
            else
            {
                EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
                EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);
            }
        });

        repo.links.sellButton.noButton.button.onClick.AddListener(delegate
        {
            EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.Cancel);

            StartCoroutine(HideTickAndCrossImages(repo.links.sellButton));
            EventManager.Invoke(EquippedCards_Topics.HideAllCrossImages);

            EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
            EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);
        });

        // Confirmed sale: find the owned entry, update and save it, then show the sold feedback
        // and hide the panel.
        repo.links.sellButton.yesButton.button.onClick.AddListener(delegate
        {
            EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
            EventManager.Invoke(EquippedCards_Topics.HideAllCrossImages);

            // PlayerEconomy - CardList
            List<EquipmentCardInstanceData> playerEconomyCardList_Reference = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentCardOwned;

            // Calculate element index in the CardList
            // Find the correct index in the list of cards of the PlayerEconomy
            int equipmentCardIndex = 0;

            // SelectedCard index displayed in the list of equipmentCards
            int equipmentCardSelectedIndex = (EventManager.Invoke<int>(CurrentPage_Topics.GetCurrentPage) == 0) ? (int)EventManager.Invoke<InventoryShop_Slot_Instance>(SelectedCard_Topics.GetSelectedCard) + 1 : (EventManager.Invoke<int>(CurrentPage_Topics.GetCurrentPage) * 6) + (int)EventManager.Invoke<InventoryShop_Slot_Instance>(SelectedCard_Topics.GetSelectedCard) + 1;

            // Real index equipmentCard
            int equipmentCardRealIndex = 0;
            // The displayed position is 1-based: page*6 + slot value + 1, and both branches of the
            // ternary give that result. On page 2 with slot value 3 it is 16, so the loop stops at
            // the 16th owned card whose Type matches the selected category and keeps its list
            // index i.
            for (int i = 0; i < playerEconomyCardList_Reference.Count; i++)
            {
                // Skip cards of other types than the selected one
                if (!playerEconomyCardList_Reference[i].Type.Equals(EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).SelectedCategory))
                    continue;

                // Count one time
                equipmentCardIndex++;

                // If its last time counted, it obtains its index
                if (equipmentCardSelectedIndex != equipmentCardIndex)
                    continue;

                equipmentCardRealIndex = i;

                break;
            }

            // Read before HidePanelSelectedCard clears the selection; it is the EquipmentCard on
            // the first child of the selected slot's RectTransform.
            EquipmentCard selectedTargetCard = EventManager.Invoke<RectTransform>(EventManager.Invoke<InventoryShop_Slot_Instance>(SelectedCard_Topics.GetSelectedCard).ToString() + InventoryShop_Slot_Topics.GetRectTransformRequest).GetChild(0).GetComponent<EquipmentCard>();


            // EventManager - Remove the stats provided of the South Interface
            if (playerEconomyCardList_Reference[equipmentCardRealIndex].Equipped) // If the card was equipped, reset all the stats added
                EventManager.Invoke(EquippedCards_Topics.RemoveEquippedCards, selectedTargetCard.instanceData.Type);


            // PlayerEconomy - Modify data
            EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentCardOwned[equipmentCardRealIndex] = new EquipmentCardInstanceData
            {
                Type        = playerEconomyCardList_Reference[equipmentCardRealIndex].Type,
                Name        = playerEconomyCardList_Reference[equipmentCardRealIndex].Name,
                Sold        = true,
                Equipped    = false
            };

            // Saves the PlayerEconomy data file after the entry has been replaced by a copy that
            // keeps Type and Name, sets Sold and clears Equipped.
            EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerEconomy);



            // Template to do the sold feedback
            GameObject soldSprite = Instantiate(selectedTargetCard.commonData.background.gameObject, selectedTargetCard.gameObject.transform);
            // A copy of the card background is placed under the card and shows the sold sprite;
            // the background must carry an Image and a CanvasGroup for these lookups.
            soldSprite.GetComponent<Image>().sprite = EventManager.Invoke<Sprite>(Inventory_Topics.GetSoldImageRequest);

            CanvasGroup soldSpriteCanvasGroup = soldSprite.GetComponent<CanvasGroup>();
            soldSpriteCanvasGroup.alpha = 0;
            // Fades in over FADEINTIME plus 0.2 seconds while shrinking from 1.5 to normal scale
            // over FADEINTIME.
            UtilitiesUI.ObjectActivation(soldSpriteCanvasGroup, ConstantValues.FADEINTIME + 0.2f);
            UtilitiesUI.ScaleObject(soldSprite.GetComponent<RectTransform>(), ConstantValues.FADEINTIME, new Vector3(1.5f, 1.5f, 1.5f), Vector3.one);

            // The card's parent button loses its runtime click listeners, and the replacement
            // listener only closes the panel and resets stats. All-white colors with multiplier 1
            // remove any press or hover tint.
            Button closestButton = selectedTargetCard.transform.parent.GetComponent<Button>();
            closestButton.onClick.RemoveAllListeners();
            closestButton.colors = new ColorBlock { pressedColor = Color.white, disabledColor = Color.white, normalColor = Color.white, highlightedColor = Color.white, colorMultiplier = 1 };
            closestButton.onClick.AddListener(delegate
            {
                EventManager.Invoke<float>(SelectedCard_Topics.RemoveSelectedSlot, 0.1f);

                EventManager.Invoke(EquippedCards_Topics.HideAllCrossImages);
                EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
                EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);
            });

            HidePanelSelectedCard(0.1f);
            // Runs after the panel is hidden and passes the sold card's price to the gold
            // feedback.
            EventManager.Invoke<int, bool>(InventoryShop_Gold.StartGoldVariationFeedback, selectedTargetCard.economyData.priceValue, true);
        });
    }

    #endregion


    #region Private API


    /// <summary>
    /// Maps a slot index on the current page to an owned entry: the (page*6 + _index + 1)-th card
    /// of the selected category, counted through the whole list. On page 0, index 2 returns the
    /// third matching card. Returns null when fewer matching cards exist.
    /// </summary>
    private EquipmentCardInstanceData GetDataCard(int _index)
    {
        List<EquipmentCardInstanceData> playerEconomyList = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentCardOwned;

        // Compare to save the values of the specificCategory
        int normalIndex = 0;
        int realIndex = _index + 1; // To determine which slot from 1 to 6

        // On page 0 the added term would be zero anyway.
        if (!EventManager.Invoke<int>(CurrentPage_Topics.GetCurrentPage).Equals(0))
            realIndex += EventManager.Invoke<int>(CurrentPage_Topics.GetCurrentPage) * 6;

        for (int i = 0; i < playerEconomyList.Count; i++)
        {
            if (!playerEconomyList[i].Type.Equals(EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).SelectedCategory))
                continue;

            normalIndex++;

            if (realIndex != normalIndex)
                continue;

            return playerEconomyList[i];
        }

        return null;
    }

    /// <summary>
    /// Clears the selection and fades the panel out over _fadeTime. The slot's own FadeOut topic is
    /// skipped when the fade time is zero (by Mathf.Approximately) or no slot is selected.
    /// </summary>
    private void HidePanelSelectedCard(float _fadeTime)
    {
        // Hide the panel
        if (!Mathf.Approximately(0, _fadeTime) && !repo.fields.selectedSlot.Equals(InventoryShop_Slot_Instance.None))
            EventManager.Invoke(InventoryShop_Slot_Topics.FadeOut.ToString() + repo.fields.selectedSlot);

        // Reset only after the FadeOut topic name has been built from the slot.
        repo.fields.selectedSlot = InventoryShop_Slot_Instance.None;

        UtilitiesUI.ObjectDeactivation(repo.links.globalCanvasGroup, 0, _fadeTime);
        // The confirm pairs are hidden with the helper's default arguments, whatever _fadeTime is.
        UtilitiesUI.ObjectDeactivation(repo.links.equipButton.yesButton.canvasGroup);
        UtilitiesUI.ObjectDeactivation(repo.links.equipButton.noButton.canvasGroup);
        UtilitiesUI.ObjectDeactivation(repo.links.sellButton.yesButton.canvasGroup);
        UtilitiesUI.ObjectDeactivation(repo.links.sellButton.noButton.canvasGroup);
    }

    #endregion


    #region IEnumerators

    /// <summary>
    /// Swaps a button's label for its tick and cross. It closes the other button's pair if open,
    /// blocks UI input and shrinks the label to zero over 0.1 seconds, then reveals and grows both
    /// confirm buttons. GenericButton has no Equals override, so reference equality decides equip
    /// versus sell, and anything other than equipButton counts as sell.
    /// </summary>
    private IEnumerator ShowTickAndCrossImages(RepoInventoryShop_PanelSelectedCard.GenericButton _genericButton)
    {
        // First the text button disappear, then spawn the cross and the tick
        if (_genericButton.Equals(repo.links.equipButton))
        {
            // The other pair's hide runs as a separate coroutine, in parallel with this one.
            if(repo.fields.sellIconsAreActive)
                StartCoroutine(HideTickAndCrossImages(repo.links.sellButton));
        }
        else
        {
            if (repo.fields.equipIconsAreActive)
                StartCoroutine(HideTickAndCrossImages(repo.links.equipButton));
        }

        EventManager.Invoke(Topic.DisableUiInteractions);
        yield return UtilitiesUI.ScaleObject(_genericButton.textRect, 0.1f, Vector3.one, Vector3.zero);

        UtilitiesUI.ObjectActivation(_genericButton.noButton.canvasGroup);
        UtilitiesUI.ObjectActivation(_genericButton.yesButton.canvasGroup);

        UtilitiesUI.ScaleObject(_genericButton.noButton.rectTransform, 0.1f, Vector3.zero, Vector3.one);
        // Both scales last 0.1 seconds, so waiting on the yes button also covers the no button.
        yield return UtilitiesUI.ScaleObject(_genericButton.yesButton.rectTransform, 0.1f, Vector3.zero, Vector3.one);

        if (_genericButton.Equals(repo.links.equipButton))
            repo.fields.equipIconsAreActive = true;
        else
            repo.fields.sellIconsAreActive = true;

        // The background image stops receiving raycasts while the pair is open;
        // HideTickAndCrossImages turns it back on.
        _genericButton.image.raycastTarget = false;

        EventManager.Invoke(Topic.EnableUiInteractions);
    }


    /// <summary>
    /// Reverses ShowTickAndCrossImages with UI input blocked: it shrinks the pair, hides their
    /// canvas groups, regrows the label, clears the flag and restores raycasts.
    /// </summary>
    private IEnumerator HideTickAndCrossImages(RepoInventoryShop_PanelSelectedCard.GenericButton _genericButton)
    {
        EventManager.Invoke(Topic.DisableUiInteractions);

        UtilitiesUI.ScaleObject(_genericButton.noButton.rectTransform,  0.1f, Vector3.one, Vector3.zero);
        yield return UtilitiesUI.ScaleObject(_genericButton.yesButton.rectTransform,    0.1f, Vector3.one, Vector3.zero);

        UtilitiesUI.ObjectDeactivation(_genericButton.noButton.canvasGroup);
        UtilitiesUI.ObjectDeactivation(_genericButton.yesButton.canvasGroup);

        yield return UtilitiesUI.ScaleObject(_genericButton.textRect, 0.1f, Vector3.zero, Vector3.one);

        if (_genericButton.Equals(repo.links.equipButton))
            repo.fields.equipIconsAreActive = false;
        else
            repo.fields.sellIconsAreActive = false;

        _genericButton.image.raycastTarget = true;

        EventManager.Invoke(Topic.EnableUiInteractions);
    }


    #endregion

    /// <summary>
    /// Called on each fade-in to put both buttons back in their closed state. HidePanelSelectedCard
    /// hides the confirm groups but leaves the scales and icon flags as they were, possibly
    /// mid-animation.
    /// </summary>
    private void ResetComponents()
    {
        // Scale normal
        repo.links.equipButton.textRect.localScale = 
        repo.links.sellButton.textRect.localScale = 
        repo.links.equipButton.noButton.rectTransform.localScale = 
        repo.links.equipButton.yesButton.rectTransform.localScale = 
        repo.links.sellButton.noButton.rectTransform.localScale = 
        repo.links.sellButton.yesButton.rectTransform.localScale =
                                                                    Vector3.one;

        // Disable Panels
        UtilitiesUI.ObjectDeactivation(repo.links.equipButton.noButton.canvasGroup);
        UtilitiesUI.ObjectDeactivation(repo.links.equipButton.yesButton.canvasGroup);
        UtilitiesUI.ObjectDeactivation(repo.links.sellButton.noButton.canvasGroup);
        UtilitiesUI.ObjectDeactivation(repo.links.sellButton.yesButton.canvasGroup);

        // If the panel fade comeback, and activated the icons, and deactivated, so they need to reset
        repo.fields.equipIconsAreActive = repo.fields.sellIconsAreActive = false;
    }
}
