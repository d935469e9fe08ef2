/// <summary>
/// Four members are numbered from zero to three; ResetVendorCards is the default.
/// </summary>
public enum ShopTopics
{
	ResetVendorCards = 0,
	CheckGoldAndRefresh = 1,
	HideConfirms = 2,
	GetResetCostRequest = 3,
}
