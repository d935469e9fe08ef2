/// <summary>
/// Inventory shop UI manager with no members beyond what ManagerBaseClassUi supplies.
/// </summary>
public class ManagerInventoryShopUi : ManagerBaseClassUi
{

}
