/// <summary>
/// Scenes run from minus one to nine, so the default of zero is Preloading, not Loader.
/// </summary>
public enum SceneName
{
	Loader = -1,
	Preloading = 0,
	Inn = 1,
	DeckBuilder = 2,
	InventoryShop = 3,
	Authentication = 4,
	DungeonChoose = 5,
	DungeonGame = 6,
	AspectRatio = 7,
	ToDungeon = 8,
	ToInn = 9,
}
