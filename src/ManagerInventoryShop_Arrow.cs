/*
 * Handles one page-arrow button of the inventory shop, and the inspector-set arrow field decides
 * the paging direction. A click does nothing when the selected category has only one page.
 * Otherwise it hides the equipped cards' cross images, shifts the current page, clears the
 * selected slot and resets the stat texts.
 */
using Package.CustomLibrary;
using Package.EventManager;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ManagerInventoryShop_Arrow : ManagerBaseClass
{
    #region Arrows
    public enum InventoryShop_Arrow
    {
        /// <summary>
        /// These values are the page step: cast to int, Left gives -1 and Right gives 1, and that
        /// number is passed to IncreaseOrDecreaseCurrentPage.
        /// </summary>
        Left = -1,
        Right = 1
    }

    public InventoryShop_Arrow arrow;
    #endregion

    #region Class members

    RepoInventoryShop_Arrow repo;
    #endregion

    #region Constructors

    public ManagerInventoryShop_Arrow() : base() { }

    #endregion

    #region Methods
    protected override void PreInitialization()
    {
        base.PreInitialization();

        this.repo = this.GetComponent<RepoInventoryShop_Arrow>();

        this.repo.arrowButton.onClick.AddListener(() =>
        {
            // The topic key is the base topic followed by the selected category's ToString(), so
            // each category has its own page-count query.
            if (EventManager.Invoke<int>(InventoryShop_Category_Topics.GetPagesNumberForCategoryRequest +
                    EventManager.Invoke<InventoryShopData>(Topic.InventoryShopDataReferenceRequest).SelectedCategory.ToString()).Equals(1))
            {
                return;
            }

            EventManager.Invoke(EquippedCards_Topics.HideAllCrossImages);
            EventManager.Invoke<int>(CurrentPage_Topics.IncreaseOrDecreaseCurrentPage, (int)arrow);

            EventManager.Invoke<float>(SelectedCard_Topics.RemoveSelectedSlot, 0.1f);

            EventManager.Invoke(InventoryShop_Stats_Topics.ResetColorText);
            EventManager.Invoke(InventoryShop_Stats_Topics.UpdateSavedValue);
        });
    }

    #endregion
}
