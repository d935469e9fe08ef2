/// <summary>
/// Six data-file identifiers carry explicit values from zero to five; InnData, at zero, is the
/// default.
/// </summary>
public enum GameDataFileName
{
	InnData = 0,
	DeckBuilderData = 1,
	InventoryShopData = 2,
	TalentsData = 3,
	DungeonChooseData = 4,
	DungeonGameData = 5,
}
