/// <summary>
/// ResetParchmentPosition is the only member and is explicitly zero, which also makes it the enum
/// default.
/// </summary>
public enum InventoryShop_CanvasParchment_Topics
{
	ResetParchmentPosition = 0,
}
