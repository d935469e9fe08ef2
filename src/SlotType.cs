/// <summary>
/// Three types whose values match the number in each name, from zero to two.
/// </summary>
public enum SlotType
{
	ZeroType = 0,
	OneType = 1,
	TwoType = 2,
}
