/// <summary>
/// Eight file identifiers are numbered from zero to seven; PlayerStats is the default.
/// </summary>
public enum PlayerDataFileName
{
	PlayerStats = 0,
	PlayerEconomy = 1,
	PlayerAbilities = 2,
	PlayerTalents = 3,
	DungeonSettings = 4,
	SecretDungeonSettings = 5,
	Credentials = 6,
	Achievements = 7,
}
