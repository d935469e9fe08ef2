/// <summary>
/// Four members are explicitly numbered from zero to three; GetOwnedCards is the default.
/// </summary>
public enum InventoryShop_Category_Topics
{
	GetOwnedCards = 0,
	FadeOutToggle = 1,
	SetIsOnToggle = 2,
	GetPagesNumberForCategoryRequest = 3,
}
