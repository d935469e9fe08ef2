/// <summary>
/// Rarities where None is zero, so an unset rarity value reads as None.
/// </summary>
public enum RarityCard
{
	None = 0,
	Common = 1,
	Rare = 2,
	Epic = 3,
	Legendary = 4,
}
