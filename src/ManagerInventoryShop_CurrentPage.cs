/*
 * Holds the zero-based page index of the shown category and mirrors it as one-based text. It
 * answers topics to read, reset and step the page, wrapping at both ends, and refreshes the
 * last-page label from the selected category's page count. Stepping also asks the inventory to
 * show cards, turning in the step's direction.
 */
using Package.EventManager;
using UnityEngine;

/// <summary>
/// Keeps track of current page.
/// </summary>
public class ManagerInventoryShop_CurrentPage : ManagerBaseClass
{
    #region Variables

    /// <summary>
    /// Cached value of the current page.
    /// </summary>
    [SerializeField, NotEditableOnInspector]
    private int currentPage;

    /// <summary>
    /// Local reference to this Prefab Script
    /// </summary>
    private RepoInventoryShop_CurrentPage repo;

    #endregion Variables

    #region Properties

    /// <summary>
    /// Updates the visual representation of the current page.
    /// </summary>
    public int CurrentPage
    {
        get
        {
            return currentPage;
        }
        set
        {
            currentPage = value;
            // The page is displayed one-based, so index 0 shows as 1.
            repo.currentPage.text = (currentPage + 1).ToString();
        }
    }

    #endregion Properties

    #region Initialization

    protected override void PreInitialization()
    {
        base.PreInitialization();

        repo = GetComponent<RepoInventoryShop_CurrentPage>();

        // This goes through the setter, so repo must be assigned first for the label to update.
        CurrentPage = 0;

        // The page count is read through the selected category's topic, which also recomputes that
        // category's cached count.
        repo.lastPage.text = EventManager.Invoke<int>(InventoryShop_Category_Topics.GetPagesNumberForCategoryRequest + EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).SelectedCategory.ToString()).ToString();
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.AddEvent(CurrentPage_Topics.ResetCurrentPage, true);
        EventManager.AddEvent<int>(CurrentPage_Topics.GetCurrentPage, TopicType.Function, true);
        EventManager.AddEvent<int>(CurrentPage_Topics.IncreaseOrDecreaseCurrentPage, TopicType.Event, true);
        EventManager.AddEvent(CurrentPage_Topics.ReadAndWriteCurrentLastPage, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener(CurrentPage_Topics.ResetCurrentPage, delegate
        {
            // Invoked when a category is chosen, so each newly chosen category starts at its first
            // page.
            CurrentPage = 0;
        });

        EventManager.AddListener<int>(CurrentPage_Topics.GetCurrentPage, delegate
        {
            return CurrentPage;
        });

        // _step is assumed to be +1 or -1, and is cast to RotationDirection below.
        // Stepping past either end wraps around: back from 0 goes to the last page, and forward
        // from the last page goes to 0.
        EventManager.AddListener<int>(CurrentPage_Topics.IncreaseOrDecreaseCurrentPage, delegate (int _step)
        {
            // With 3 pages, a step of -1 from page 0 gives 2. A step of +1 from page 2 reaches 3,
            // which equals the count, and gives 0. Otherwise the step is simply added.
            if ((CurrentPage + _step).Equals(-1))
            {
                CurrentPage = EventManager.Invoke<int>(InventoryShop_Category_Topics.GetPagesNumberForCategoryRequest + EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).SelectedCategory.ToString()) - 1;
            }
            else
            {
                if ((CurrentPage + _step).Equals(EventManager.Invoke<int>(InventoryShop_Category_Topics.GetPagesNumberForCategoryRequest + EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).SelectedCategory.ToString())))
                {
                    CurrentPage = 0;
                }
                else
                {
                    CurrentPage += _step;
                }
            }

            // The step value doubles as the rotation direction for ShowCards and is sent after the
            // page has changed.
            EventManager.Invoke<RotationDirection>(Inventory_Topics.ShowCards, (RotationDirection)_step);
        });

        EventManager.AddListener(CurrentPage_Topics.ReadAndWriteCurrentLastPage, delegate
        {
            // Invoked when the category changes or the view returns to the inventory, since page
            // counts differ by category.
            repo.lastPage.text = EventManager.Invoke<int>(InventoryShop_Category_Topics.GetPagesNumberForCategoryRequest + EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).SelectedCategory.ToString()).ToString();
        });
    }

    #endregion Initialization
}
