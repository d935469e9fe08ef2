/*
 * Drives one equipment category toggle and its paging. Each instance registers topics suffixed
 * with its own category name, so several instances can coexist. Turning the toggle on fades out
 * the other toggles, stores this category as the selected one in the shared shop data, resets
 * slots, page and stats, and asks the inventory to show cards. Other components ask it for page
 * counts and for a page's six cards, padded with empty slots.
 */
using Package.CustomLibrary;
using Package.EventManager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles all logic regarding the category toggle
/// </summary>
public class ManagerInventoryShop_Category : ManagerBaseClass
{
    #region Variables

    /// <summary>
    /// The category type for this property
    /// </summary>
    [SerializeField]
    private EquipmentType type;

    /// <summary>
    /// How many pages the given category has
    /// </summary>
    public int categoryPages;

    /// <summary>
    /// Local reference to this Prefab Script
    /// </summary>
    private RepoInventoryShop_Category repo;

    #endregion Variables

    #region PreInitialization

    protected override void PreInitialization()
    {
        base.PreInitialization();

        repo = GetComponent<RepoInventoryShop_Category>();

        // The page count is cached once here from the owned cards; the page-count topic recomputes
        // it on each request.
        categoryPages = CalculateNumberOfPages(EventManager.Invoke<List<GameObject>, EquipmentType>(Topic.GetEquipmentCardsOwnedRequest, type));

        repo.categoryButton.onValueChanged.AddListener(delegate (bool _boolValue)
        {
            // Only the switch to on runs the selection sequence; the toggle turning off when
            // another category is chosen does nothing here.
            if (!_boolValue)
            {
                return;
            }

            EventManager.Invoke(SelectedCard_Topics.SetPositiveRotationListener);

            // Six is the slot count per page, matching the page arithmetic below. Each slot's
            // topic name is built from the name of its instance enum value.
            for (int i = 0; i < 6; i++)
            {
                EventManager.Invoke(((InventoryShop_Slot_Instance)i).ToString() + InventoryShop_Slot_Topics.ResetListener);
            }

            // The toggle is disabled so the active category can't be clicked off; FadeOutToggle
            // re-enables it when another category is chosen.
            repo.categoryButton.interactable = false;

            foreach (EquipmentType t in UtilitiesGen.GetEnumValues<EquipmentType>())
            {
                if (!t.Equals(type))
                {
                    EventManager.Invoke(InventoryShop_Category_Topics.FadeOutToggle + t.ToString());
                }
            }

            // This must come before the page steps below, since ReadAndWriteCurrentLastPage and
            // the page-count lookups read SelectedCategory.
            EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).SelectedCategory = type;

            EventManager.Invoke(CurrentPage_Topics.ReadAndWriteCurrentLastPage);

            EventManager.Invoke(EquippedCards_Topics.HideAllCrossImages);

            EventManager.Invoke<float>(SelectedCard_Topics.RemoveSelectedSlot, 0f);

            EventManager.Invoke(CurrentPage_Topics.ResetCurrentPage);

            EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);

            EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);

            EventManager.Invoke<RotationDirection>(Inventory_Topics.ShowCards, RotationDirection.None);
        });
    }

    #endregion PreInitialization

    #region Initialization

    protected override void AddEvents()
    {
        base.AddEvents();

        // Each topic name ends with this category's name, so each instance answers only for its
        // own category.
        EventManager.AddEvent<List<GameObject>, int>(InventoryShop_Category_Topics.GetOwnedCards + type.ToString(), TopicType.Function, true);
        EventManager.AddEvent(InventoryShop_Category_Topics.FadeOutToggle + type.ToString(), true);
        EventManager.AddEvent(InventoryShop_Category_Topics.SetIsOnToggle + type.ToString(), true);
        EventManager.AddEvent<int>(InventoryShop_Category_Topics.GetPagesNumberForCategoryRequest + type.ToString(), TopicType.Function, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        // Returns the six entries for page _pageIndex, with owned cards first and empty slot
        // objects after them. For example, 8 owned cards across 2 pages are padded to 12 entries,
        // and page 1 yields cards 6 and 7 followed by four empty slots. If the owned list is null,
        // it logs an error and returns null.
        EventManager.AddListener<List<GameObject>, int>(InventoryShop_Category_Topics.GetOwnedCards + type.ToString(),
            delegate (int _pageIndex)
            {
                List<GameObject> _localOwnedList = new List<GameObject>();

                if (EventManager.Invoke<List<GameObject>, EquipmentType>(Topic.GetEquipmentCardsOwnedRequest, type) != null)
                {
                    _localOwnedList.AddRange(EventManager.Invoke<List<GameObject>, EquipmentType>(Topic.GetEquipmentCardsOwnedRequest, type));
                }
                else
                {
                    Debug.LogError("List of " + type.ToString().ToLower() + " category cards is null!\n");

                    return null;
                }

                int _localOwnedListCount = _localOwnedList.Count;

                // The page count comes from the currently selected category rather than from this
                // instance's type. _pageIndex must be below that count, or the loop below indexes
                // past the list.
                int _totalSlots = EventManager.Invoke<int>(InventoryShop_Category_Topics.GetPagesNumberForCategoryRequest + EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).SelectedCategory.ToString()) * 6;

                for (int i = _localOwnedListCount; i < _totalSlots; i++)
                {
                    _localOwnedList.Add(null);
                }

                List<GameObject> _localList = new List<GameObject>();

                int _startIndex = _pageIndex * 6;
                int _endIndex = _startIndex + 6;

                for (int i = _startIndex; i < _endIndex; i++)
                {
                    // Null entries added by the padding are replaced by objects from
                    // GetEmptySlotRequest, with one request per empty slot.
                    _localList.Add(_localOwnedList[i] ?? EventManager.Invoke<GameObject>(Inventory_Topics.GetEmptySlotRequest));
                }

                return _localList;
            });

        EventManager.AddListener(InventoryShop_Category_Topics.FadeOutToggle + type.ToString(),
            delegate
            {
                repo.categoryButton.isOn = false;
                repo.categoryButton.interactable = true;
            });

        EventManager.AddListener(InventoryShop_Category_Topics.SetIsOnToggle + type.ToString(),
            delegate
            {
                // Setting isOn fires onValueChanged when the value changes, which runs the
                // selection sequence registered in PreInitialization.
                repo.categoryButton.isOn = true;
                repo.categoryButton.interactable = false;
            });

        EventManager.AddListener<int>(InventoryShop_Category_Topics.GetPagesNumberForCategoryRequest + type.ToString(),
            delegate
            {
                categoryPages = CalculateNumberOfPages(EventManager.Invoke<List<GameObject>, EquipmentType>(Topic.GetEquipmentCardsOwnedRequest, type));

                return categoryPages;
            });
    }

    #endregion Initialization

    #region PostInitialization

    private void Start()
    {
        EventManager.Invoke(InventoryShop_Category_Topics.SetIsOnToggle + EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).SelectedCategory.ToString());

        // This listener is added after the startup selection above, so that selection does not
        // play this instance's sound.
        repo.categoryButton.onValueChanged.AddListener(delegate (bool _boolValue)
        {
            if (!_boolValue)
            {
                return;
            }

            EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, AudioClipName.CardDistribution);
        });
    }

    #endregion PostInitialization

    #region Utilities

    /// <summary>
    /// Divides the count by six and rounds up, with at least one page: 0 items give 1, 12 give 2,
    /// and 13 give 2.17 and so 3.
    /// </summary>
    private int CalculateNumberOfPages(IList _list)
    {
        if (_list.Count.Equals(0))
        {
            return 1;
        }

        float _calculatedPages = _list.Count / 6f;
        int _integerPages = (int)_calculatedPages;

        int _localReturnInt;

        if (Mathf.Approximately(_calculatedPages, _integerPages))
        {
            _localReturnInt = _integerPages;
        }
        else
        {
            _localReturnInt = ++_integerPages;
        }

        return _localReturnInt;
    }

    #endregion Utilities
}
