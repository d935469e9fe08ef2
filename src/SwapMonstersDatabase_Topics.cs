/// <summary>
/// GetSwapMonsterDungeonDataRequest is the only member and is explicitly zero, so it is the
/// default.
/// </summary>
public enum SwapMonstersDatabase_Topics
{
	GetSwapMonsterDungeonDataRequest = 0,
}
