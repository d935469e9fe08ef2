/// <summary>
/// ResetDeck, the only member, equals one, so the default of zero names no member.
/// </summary>
public enum MidUiSectionTopics
{
	ResetDeck = 1,
}
