using Package.EventManager;
using UnityEngine.UI;

/// <summary>
/// Handles button press logic for both the Inventory menu and the Shop menu.
/// </summary>
public class ManagerInventoryShop_CoinChild : ManagerBaseClass
{
    protected override void PreInitialization()
    {
        base.PreInitialization();

        // Pressing this button returns the coin to its starting parent and resets the parchment
        // position.
        GetComponent<Button>().onClick.AddListener(delegate 
        {
            EventManager.Invoke(InventoryShop_Coin_Topics.ResetCoinParent);

            EventManager.Invoke(InventoryShop_CanvasParchment_Topics.ResetParchmentPosition);
        });
    }
}
