/// <summary>
/// Three members are numbered from zero to two; ExpChanged is the default.
/// </summary>
public enum PlayerExperienceTopics
{
	ExpChanged = 0,
	ExpIncreased = 1,
	ConsolidateExp = 2,
}
