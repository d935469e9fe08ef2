/// <summary>
/// Parchment kinds: Options is zero and the default, and Chests is one.
/// </summary>
public enum ParchmentType
{
	Options = 0,
	Chests = 1,
}
