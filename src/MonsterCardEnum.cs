/// <summary>
/// Monster values with None at minus one. Members fall into blocks that start at zero, 200, 400,
/// 600, 800 and 1000, leaving numeric gaps between blocks. A default value of zero is Rat, not
/// None.
/// </summary>
public enum MonsterCardEnum
{
	None = -1,
	Rat = 0,
	GiantSpider = 1,
	Bats = 2,
	SpiderQueen = 3,
	SpiderEgg = 4,
	Snake = 5,
	SpiderWeb = 6,
	Leech = 7,
	EliteSpider = 8,
	EliteBats = 9,
	Boar = 200,
	EliteGoblin = 201,
	Goblin = 202,
	GoblinKamikaze = 203,
	RidingGoblin = 204,
	GoblinShaman = 205,
	TheAncient = 206,
	SpikesTrap = 207,
	Spikes = 208,
	Druid = 400,
	Fairy = 401,
	ScaryMonkey = 402,
	Troll = 403,
	Treant = 404,
	BearShape = 405,
	WolfShape = 406,
	Creepers = 407,
	Wurm = 408,
	CreepersMonster = 409,
	GoblinRaider = 600,
	Chest = 601,
	Alligator = 800,
	Banshee = 801,
	Corpse = 802,
	Lilith = 803,
	LostSouls = 804,
	SwampThing = 805,
	Warlock = 806,
	Undead = 807,
	DarkCrystal = 1000,
	Golem = 1001,
	RunicSnake = 1002,
	ShamblingRunes = 1003,
}
