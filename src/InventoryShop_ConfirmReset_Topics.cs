/// <summary>
/// FadeInShopPanelRequest is the only member and is explicitly zero, so it is the default.
/// </summary>
public enum InventoryShop_ConfirmReset_Topics
{
	FadeInShopPanelRequest = 0,
}
