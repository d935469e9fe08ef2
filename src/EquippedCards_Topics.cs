/// <summary>
/// Six members are numbered implicitly from zero to five, so inserting a member shifts every later
/// value.
/// </summary>
public enum EquippedCards_Topics
{
	EquipCard,
	HideAllCrossImages,
	StartComparison,
	RemoveEquippedCards,
	SetEquippedCardsInteractable,
	RefreshEquippedImage
}
