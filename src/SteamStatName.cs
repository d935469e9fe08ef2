/// <summary>
/// Stat names run from zero to five and None is minus one, so the default of zero is SpiderCount.
/// </summary>
public enum SteamStatName
{
	None = -1,
	SpiderCount = 0,
	GoblinCount = 1,
	DruidCount = 2,
	WarlockCount = 3,
	DeathCount = 4,
	Money = 5,
}
