/// <summary>
/// Shield states with None at minus one, so the default of zero is Normal, not None.
/// </summary>
public enum ShieldState
{
	None = -1,
	Normal = 0,
	Frozen = 1,
	Regeneration = 2,
}
