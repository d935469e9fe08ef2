/// <summary>
/// Three members are numbered from zero to two; MoveCameraToShopRequest is the default value.
/// </summary>
public enum InventoryShop_Coin_Topics
{
	MoveCameraToShopRequest = 0,
	MoveCameraToInventoryRequest = 1,
	ResetCoinParent = 2,
}
