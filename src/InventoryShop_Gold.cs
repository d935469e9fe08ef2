/// <summary>
/// StartGoldVariationFeedback is the only member and is explicitly zero, so it is the default.
/// </summary>
public enum InventoryShop_Gold
{
	StartGoldVariationFeedback = 0,
}
