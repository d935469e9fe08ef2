public enum DeckBuilderPanel
{
	/// <summary>
	/// Names the deck builder panels 0 to 4, with None at -1 for no panel.
	/// </summary>
	None = -1,
	Warrior = 0,
	Mage = 1,
	Rogue = 2,
	Support = 3,
	Epic = 4
}
