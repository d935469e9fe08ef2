public enum CandidateScene
{
	/// <summary>
	/// Lists three scenes by name, numbered implicitly from 0 in declaration order.
	/// </summary>
	InventoryShop,
    DeckBuilder,
    DungeonGame
}
