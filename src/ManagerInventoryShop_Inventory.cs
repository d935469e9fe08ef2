/*
 * Fills the inventory's card slots with the player's owned cards for the selected category and
 * current page, and marks sold and equipped cards. It registers request and event topics that
 * other scripts use to get the empty-slot prefab, card-back and sold sprites, to instantiate cards
 * and to redraw the slots. ShowCards reads the owned-card list into localList; both display
 * coroutines then use GetDataCard, so that list must be set first. Shown prices are divided by
 * three. On the next scene load, sold cards are removed from the player's owned list.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Package.EventManager;
using Package.CustomLibrary;

public class ManagerInventoryShop_Inventory : ManagerBaseClass
{
    private RepoInventoryShop_Inventory repo;
    /// <summary>
    /// Copy of PlayerEconomy.EquipmentCardOwned taken by ShowCards; GetDataCard searches it.
    /// </summary>
    private List<EquipmentCardInstanceData> localList;

    protected override void PreInitialization()
    {
        base.PreInitialization();
        repo = GetComponent<RepoInventoryShop_Inventory>();
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.AddEvent<GameObject>(Inventory_Topics.ActivateSpecificCardGraphic, TopicType.Event, true);
        EventManager.AddEvent<GameObject, GameObject, RectTransform, bool>(Inventory_Topics.InstantiateCard, TopicType.Function, true);
        EventManager.AddEvent<Sprite>(Inventory_Topics.GetCommonCardBackRequest, TopicType.Function, true);
        EventManager.AddEvent<GameObject>(Inventory_Topics.GetEmptySlotRequest, TopicType.Function, true);
        EventManager.AddEvent<RotationDirection>(Inventory_Topics.ShowCards, TopicType.Event, true);
        EventManager.AddEvent(Inventory_Topics.RemoveAllCards, true);
        EventManager.AddEvent<Sprite>(Inventory_Topics.GetSoldImageRequest, TopicType.Function, true);
        EventManager.AddEvent(Inventory_Topics.RefreshCardsGoldValue, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener<GameObject>(Inventory_Topics.ActivateSpecificCardGraphic, ActivateGraphicSpecificCard);

        EventManager.AddListener<GameObject, GameObject, RectTransform, bool>(Inventory_Topics.InstantiateCard, InstantiateGameObject);
        
        EventManager.AddListener<Sprite>(Inventory_Topics.GetCommonCardBackRequest, delegate ()
        {
            // The card back is the sprite on the first child of the empty-slot prefab.
            return repo.emptySlotPrefab.transform.GetChild(0).GetComponent<Image>().sprite;
        });

        EventManager.AddListener<GameObject>(Inventory_Topics.GetEmptySlotRequest, delegate ()
        {
            return repo.emptySlotPrefab;
        });

        EventManager.AddListener<RotationDirection>(Inventory_Topics.ShowCards, ShowCards);

        EventManager.AddListener(Inventory_Topics.RemoveAllCards, RemoveAllCards);

        EventManager.AddListener<Sprite>(Inventory_Topics.GetSoldImageRequest, delegate ()
        {
            return repo.soldImage;
        });

        EventManager.AddListener(Inventory_Topics.RefreshCardsGoldValue, delegate ()
        {
            // Passes 0.6 and a delegate to UtilitiesGen.CallMethod. The delegate reads the first
            // child of each of the six slots and divides the price of any EquipmentCard found
            // there by three. Integer division is used and it runs again on every call, so 90
            // becomes 30 and then 10.
            UtilitiesGen.CallMethod(0.6f, delegate ()
            {
                for (int i = 0; i < 6; i++)
                {
                    EquipmentCard temp_card = EventManager.Invoke<RectTransform>(((InventoryShop_Slot_Instance)i).ToString() + InventoryShop_Slot_Topics.GetRectTransformRequest).gameObject.transform.GetChild(0).GetComponent<EquipmentCard>();
                    if (temp_card != null)
                    {
                        temp_card.economyData.priceValue /= 3;
                        temp_card.economyData.priceText.text = temp_card.economyData.priceValue.ToString();
                    }
                }
            });
        });
    }

    protected override void Initialization()
    {
        base.Initialization();

        // With no category selected, nothing else is initialised. The tutorial check below is
        // skipped too.
        if (EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).SelectedCategory.Equals(EquipmentType.None))
        {
            Debug.LogError("Fatal error! REMEMBER: Player Data Instance > Game Data > Inventory Shop Data > Selected Category > Weapon. ALEX!\n");
            return;
        }

        InventoryShopData temp_inventoryShopData = EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest);

        // The tutorial slides play only once. The flag is set as soon as the request is sent, not
        // when the slides end.
        if (!temp_inventoryShopData.TutorialIsCompleted)
        {
            EventManager.Invoke<Coroutine>(LoopSlidesOneShot_Topics.PlaySlidesLoopRequest + CandidateScene.InventoryShop.ToString());
            temp_inventoryShopData.TutorialIsCompleted = true;            
        }
    }

    private void ShowCards(RotationDirection _direction)
    {
        // Asks the selected category for the card objects owned on the current page. The topic
        // name is GetOwnedCards followed by the category name.
        List<GameObject> temp_cardOwnedObject = EventManager.Invoke<List<GameObject>, int>
            (InventoryShop_Category_Topics.GetOwnedCards.ToString() + EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).SelectedCategory, EventManager.Invoke<int>(CurrentPage_Topics.GetCurrentPage));

        // Each of the six slots resets its listeners before cards are placed. Sold slots then get
        // their own click handler.
        for (int i = 0; i < 6; i++)
        {
            EventManager.Invoke(((InventoryShop_Slot_Instance)i).ToString() + InventoryShop_Slot_Topics.ResetListener);
        }

        localList = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentCardOwned;

        // RotationDirection.None means a fresh display: the panel slides out, is rebuilt and
        // slides back. Any other direction flips the existing slots in place, as when paging.
        if (_direction.Equals(RotationDirection.None))
        {
            StartCoroutine(ShowCardsWithMovement(temp_cardOwnedObject)); 
        }
        else
        {
            StartCoroutine(ShowCardsWithRotationCO(temp_cardOwnedObject, _direction));
        }
    }

    /// <summary>
    /// Sends one flip request per owned card, 0.04 s of real time apart, so the spread is not
    /// affected by Time.timeScale. Card i goes to the slot named by InventoryShop_Slot_Instance
    /// value i, and the sold and equipped flags come from GetDataCard. A sold slot's click handler
    /// is replaced with one that only clears the selection and stats highlight. Its colours are all
    /// white, so pressing or hovering shows no tint. UI input comes back 0.6 s of real time after
    /// the last request.
    /// </summary>
    private IEnumerator ShowCardsWithRotationCO(List<GameObject> ownedCards, RotationDirection _direction)
    {
        EventManager.Invoke(Topic.DisableUiInteractions);

        EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.CardDistribution);

        for (int i = 0; i < ownedCards.Count; i++)
        {
            yield return new WaitForSecondsRealtime(0.04f);

            RectTransform temp_rectTransform = EventManager.Invoke<RectTransform>(((InventoryShop_Slot_Instance)i).ToString() + InventoryShop_Slot_Topics.GetRectTransformRequest);

            EquipmentCardInstanceData temp_data = GetDataCard(i);

            EventManager.Invoke(EffectTopics.FlipAndChangeInventoryCardRequest, new RotationCardsParameterClass("Inventory", ownedCards[i], temp_rectTransform, _direction, temp_data != null && temp_data.Sold, temp_data != null && temp_data.Equipped));

            if (temp_data != null)
            {
                if (temp_data.Sold)
                {
                    Button temp_buttonSlot = EventManager.Invoke<RectTransform>(((InventoryShop_Slot_Instance)i).ToString() + InventoryShop_Slot_Topics.GetRectTransformRequest).GetComponent<Button>();
                    temp_buttonSlot.onClick.RemoveAllListeners();
                    temp_buttonSlot.colors = new ColorBlock()
                    {
                        pressedColor = Color.white,
                        disabledColor = Color.white,
                        normalColor = Color.white,
                        highlightedColor = Color.white,
                        colorMultiplier = 1
                    };
                    temp_buttonSlot.onClick.AddListener(() =>
                    {
                        EventManager.Invoke(SelectedCard_Topics.RemoveSelectedSlot, 0.1f);

                        EventManager.Invoke(EquippedCards_Topics.HideAllCrossImages);

                        EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);

                        EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);
                    });
                }
            }

            EventManager.Invoke(((InventoryShop_Slot_Instance)i).ToString() + InventoryShop_Slot_Topics.ChangeTargetGraphic);
        }

        yield return new WaitForSecondsRealtime(0.6f);

        EventManager.Invoke(Topic.EnableUiInteractions);
    }

    private IEnumerator ShowCardsWithMovement(List<GameObject> ownedCards)
    {
        EventManager.Invoke(Topic.DisableUiInteractions);

        // The panel first moves to targetPosition over 0.2 s. Then the old cards are destroyed and
        // the new ones are placed.
        yield return UtilitiesUI.ObjectMoving(gameObject, repo.targetPosition.gameObject, 0.2f);

        RemoveAllCards();

        for (int i = 0; i < ownedCards.Count; i++)
        {
            // The card is parented with its canvas group passed to ObjectActivation (isHidden
            // defaults to false).
            GameObject temp_card = InstantiateGameObject(ownedCards[i], EventManager.Invoke<RectTransform>(((InventoryShop_Slot_Instance)i).ToString() + InventoryShop_Slot_Topics.GetRectTransformRequest));

            EquipmentCardInstanceData temp_data = GetDataCard(i);

            int temp_index = i;

            yield return new WaitForSecondsRealtime(0.05f);

            Vector3 temp_cardPosition = temp_card.transform.localPosition;
            // Only x is reset, which centres the card horizontally in its slot and keeps its y and
            // z.
            temp_cardPosition.x = 0;
            temp_card.transform.localPosition = temp_cardPosition;

            Vector3 temp_eulerAngles = EventManager.Invoke<RectTransform>(((InventoryShop_Slot_Instance)i).ToString() + InventoryShop_Slot_Topics.GetRectTransformRequest).localEulerAngles;
            // Each slot gets a random tilt between -1 and 1 degree about z, so the row looks
            // hand-laid.
            temp_eulerAngles.z = Random.Range(-1f, 1f);
            EventManager.Invoke<RectTransform>(((InventoryShop_Slot_Instance)i).ToString() + InventoryShop_Slot_Topics.GetRectTransformRequest).localEulerAngles = temp_eulerAngles;

            EquipmentCard temp_equipmentCardComponent = temp_card.GetComponent<EquipmentCard>();

            if (temp_data != null)
            {
                if (temp_data.Sold)
                {
                    #region Instantiate Sold image
                    // The sold mark is a copy of the card's background object under the slot's
                    // first child, with its sprite swapped for soldImage.
                    GameObject temp_soldImage = Instantiate
                        (temp_equipmentCardComponent.commonData.background.gameObject, EventManager.Invoke<RectTransform>(((InventoryShop_Slot_Instance)temp_index).ToString() + InventoryShop_Slot_Topics.GetRectTransformRequest).GetChild(0));
                    temp_soldImage.GetComponent<Image>().sprite = repo.soldImage;
                    #endregion

                    #region Define Listener
                    Button temp_buttonSlot = EventManager.Invoke<RectTransform>(((InventoryShop_Slot_Instance)i).ToString() + InventoryShop_Slot_Topics.GetRectTransformRequest).GetComponent<Button>();
                    temp_buttonSlot.onClick.RemoveAllListeners();
                    temp_buttonSlot.colors = new ColorBlock()
                    {
                        pressedColor = Color.white,
                        disabledColor = Color.white,
                        normalColor = Color.white,
                        highlightedColor = Color.white,
                        colorMultiplier = 1
                    };
                    temp_buttonSlot.onClick.AddListener(() =>
                    {
                        EventManager.Invoke(SelectedCard_Topics.RemoveSelectedSlot, 0.1f);

                        EventManager.Invoke(EquippedCards_Topics.HideAllCrossImages);

                        EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);

                        EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);
                    });
                    #endregion
                }

                // Equipped cards show their outline in white, when the card has an outline.
                if (temp_data.Equipped)
                {
                    if (temp_equipmentCardComponent.graphicInstanceData.outlineEquippedCard != null)
                    {
                        temp_equipmentCardComponent.graphicInstanceData.outlineEquippedCard.color = Color.white;
                    }
                }
            }

            if (temp_equipmentCardComponent != null)
            {
                // Integer division: a price of 100 shows as 33, and 2 shows as 0.
                temp_equipmentCardComponent.economyData.priceValue /= 3;
                temp_equipmentCardComponent.economyData.priceText.text = temp_equipmentCardComponent.economyData.priceValue.ToString();
            }

            EventManager.Invoke(((InventoryShop_Slot_Instance)temp_index).ToString() + InventoryShop_Slot_Topics.ChangeTargetGraphic);                
        }

        // Once every card is placed, the panel moves back to startPosition and UI input is
        // re-enabled.
        yield return UtilitiesUI.ObjectMoving(gameObject, repo.startPosition.gameObject, 0.2f);

        EventManager.Invoke(Topic.EnableUiInteractions);
    }

    /// <summary>
    /// Maps slot index _index on the current page to the owned-card entry of the selected category,
    /// counting only entries of that type, in list order. realIndex is 1-based: on page 1, slot 2
    /// gives 2 + 1 + 6 = 9, so the ninth matching entry is returned. It returns null when fewer
    /// entries match. It needs localList set by ShowCards.
    /// </summary>
    private EquipmentCardInstanceData GetDataCard(int _index)
    {
        int temp_count = 0;

        int temp_realIndex = _index + 1;

        if (!EventManager.Invoke<int>(CurrentPage_Topics.GetCurrentPage).Equals(0))
        {
            temp_realIndex += EventManager.Invoke<int>(CurrentPage_Topics.GetCurrentPage) * 6;
        }

        EquipmentType temp_equipmentType = EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).SelectedCategory;
        
        for (int i = 0; i < localList.Count; i++)
        {
            if (localList[i].Type.Equals(temp_equipmentType))
            {
                temp_count++;

                if (temp_realIndex == temp_count)
                {
                    return localList[i];
                }
            }
        }

        return null;
    }

    void Start()
    {
        // RemoveSoldCards unsubscribes itself, so it runs only on the first scene load after
        // Start.
        SceneManager.sceneLoaded += RemoveSoldCards;
    }

    private void RemoveSoldCards(Scene _scene, LoadSceneMode _mode)
    {
        List<EquipmentCardInstanceData> temp_localList = EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentCardOwned;
        // Sold entries stay in the owned list while this scene is open, so GetDataCard can still
        // mark them. They are dropped once the next scene has loaded.
        temp_localList.RemoveAll(x => x.Sold == true);
        EventManager.Invoke<PlayerEconomy>(Topic.PlayerEconomyReferenceRequest).EquipmentCardOwned = temp_localList;

        SceneManager.sceneLoaded -= RemoveSoldCards;
    }

    /// <summary>
    /// Creates a card or empty slot under _targetParent. Both display coroutines and the
    /// InstantiateCard topic use it. SetParent with worldPositionStays false keeps the prefab's
    /// local layout relative to the slot instead of the world origin. Unless isHidden is true, the
    /// canvas groups are passed to ObjectActivation with zeros, as ActivateGraphicSpecificCard does
    /// later for cards first created hidden.
    /// </summary>
    private GameObject InstantiateGameObject(GameObject _gameObject, RectTransform _targetParent, bool isHidden = false)
    {
        GameObject temp_instantiatedObject = Instantiate(_gameObject, Vector3.zero, Quaternion.identity);

        RectTransform temp_instantiatedRectTransform = temp_instantiatedObject.GetComponent<RectTransform>();
        temp_instantiatedRectTransform.SetParent(_targetParent, false);
        temp_instantiatedRectTransform.localRotation = Quaternion.identity;

        CanvasGroup temp_instantiatedCanvasGroup = temp_instantiatedObject.GetComponent<CanvasGroup>();
        if (temp_instantiatedCanvasGroup != null && !isHidden)
        {
            UtilitiesUI.ObjectActivation(temp_instantiatedCanvasGroup, 0f, 0f, 0f);
        }

        EquipmentCard temp_instantiatedEquipment = temp_instantiatedObject.GetComponent<EquipmentCard>();
        if (temp_instantiatedEquipment != null)
        {
            // Equipment cards are scaled to 0.61 and get a half-transparent black shadow on their
            // background, offset 11.6 right and 16 down.
            temp_instantiatedRectTransform.localScale = new Vector3(0.61f, 0.61f, 0.61f);
            if (!isHidden)
            {
                UtilitiesUI.ObjectActivation(temp_instantiatedEquipment.commonData.backgroundCanvasGroup, 0f, 0f, 0f);
            }
            temp_instantiatedEquipment.commonData.background.raycastTarget = true;
            Shadow temp_shadow = temp_instantiatedEquipment.commonData.background.gameObject.AddComponent<Shadow>();
            temp_shadow.effectColor = new Color(0, 0, 0, 0.5f);
            temp_shadow.effectDistance = new Vector2(11.6f, -16);
            temp_shadow.useGraphicAlpha = true;
        }
        else
        {
            // Objects without an EquipmentCard, such as empty slots, get a click handler on their
            // first child Button that clears the selection and stats highlight. They also get the
            // same shadow on their root.
            temp_instantiatedObject.GetComponentInChildren<Button>().onClick.AddListener(() =>
            {                
                EventManager.Invoke(EquippedCards_Topics.HideAllCrossImages);
                EventManager.Invoke(SelectedCard_Topics.RemoveSelectedSlot, 0.1f);
                EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
                EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);
            });
            Shadow temp_shadow = temp_instantiatedObject.AddComponent<Shadow>();
            temp_shadow.effectColor = new Color(0, 0, 0, 0.5f);
            temp_shadow.effectDistance = new Vector2(11.6f, -16);
            temp_shadow.useGraphicAlpha = true;
        }


        return temp_instantiatedObject;
    }

    private void ActivateGraphicSpecificCard(GameObject _gameObject)
    {
        // Applies the same ObjectActivation call that InstantiateGameObject skips when isHidden is
        // true.
        UtilitiesUI.ObjectActivation(_gameObject.GetComponent<CanvasGroup>(), 0f, 0f, 0f);

        EquipmentCard temp_equipmentCard = _gameObject.GetComponent<EquipmentCard>();

        if (temp_equipmentCard != null)
        {
            UtilitiesUI.ObjectActivation(temp_equipmentCard.commonData.backgroundCanvasGroup, 0f, 0f, 0f);
        }
    }

    private void RemoveAllCards()
    {
        for (int i = 0; i < 6; i++)
        {
            RectTransform temp_rectTransform = EventManager.Invoke<RectTransform>(((InventoryShop_Slot_Instance)i).ToString() + InventoryShop_Slot_Topics.GetRectTransformRequest);

            // Destroy takes effect at the end of the frame, so childCount and indices stay the
            // same while this loop runs.
            for (int j = 0; j < temp_rectTransform.childCount; j++)
            {
                if (temp_rectTransform.GetChild(j) == null)
                {
                    continue;
                }

                Destroy(temp_rectTransform.GetChild(j).gameObject);
            }
        }
    }
}
