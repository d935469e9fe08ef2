/*
 * Shows the reset-cards confirmation panel on request and handles its answers. Yes hides the
 * panel, resets the vendor cards after half a second and starts the gold feedback for the reset
 * cost; no only hides the panel.
 */
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine.UI;

/// <summary>
/// Handles all the confirm button presses logic of resetting the cards.
/// </summary>
public class ManagerInventoryShop_ConfirmReset : ManagerBaseClass
{
    #region Variables

    /// <summary>
    /// Local reference to this Prefab Script
    /// </summary>
    private RepoInventoryShop_ConfirmReset repo;

    #endregion Variables

    #region PreInitialization

    protected override void PreInitialization()
    {
        base.PreInitialization();

        repo = GetComponent<RepoInventoryShop_ConfirmReset>();
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.AddEvent(InventoryShop_ConfirmReset_Topics.FadeInShopPanelRequest, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener(InventoryShop_ConfirmReset_Topics.FadeInShopPanelRequest, delegate 
        {
            UtilitiesUI.ObjectActivation(repo.globalCanvasGroup, ConstantValues.FADEINTIME, 0f, 0f);
        });
    }

    protected override void Initialization()
    {
        base.Initialization();

        repo.yesButton.onClick.AddListener(delegate 
        {
            EventManager.Invoke(Topic.DisableUiInteractions);

            UtilitiesUI.ObjectDeactivation(repo.globalCanvasGroup, 0f, ConstantValues.FADEOUTTIME);

            // The vendor cards reset half a second later, after the panel's fade-out has begun.
            UtilitiesGen.CallMethod(0.5f, delegate
            {
                EventManager.Invoke(ShopTopics.ResetVendorCards);
            });

            // The reset cost is negated so the gold feedback shows a deduction; for example, a
            // cost of 50 is passed as -50.
            EventManager.Invoke<int, bool>(InventoryShop_Gold.StartGoldVariationFeedback, -EventManager.Invoke<int>(ShopTopics.GetResetCostRequest), false);
        });

        repo.noButton.onClick.AddListener(delegate
        {
            UtilitiesUI.ObjectDeactivation(repo.globalCanvasGroup, 0f, ConstantValues.FADEOUTTIME);
        });

        // Hides the panel immediately, with both timing arguments at zero, so it stays invisible
        // until FadeInShopPanelRequest.
        UtilitiesUI.ObjectDeactivation(repo.globalCanvasGroup, 0f, 0f);
    }

    #endregion PreInitialization
}
