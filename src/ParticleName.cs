/// <summary>
/// Two particle names: Inn is zero and the default, and DungeonGame is one.
/// </summary>
public enum ParticleName
{
	Inn = 0,
	DungeonGame = 1,
}
