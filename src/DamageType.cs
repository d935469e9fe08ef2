public enum DamageType
{
	/// <summary>
	/// Lists four damage kinds, implicitly numbered 0 to 3, with Other last.
	/// </summary>
	Damage,
	Poison,
	Burn,
	Other
}
