/*
 * Serializable ability list numbered in blocks that start at each multiple of one hundred from
 * zero to one thousand, with gaps after each block's last value. There is no None member, so a
 * default value of zero is Hide. Explicit values keep each ability's number fixed even if members
 * are reordered or added inside a block.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public enum PossibleAbilities
{
	Hide = 0,
	RatPack = 1,
	Paw = 2,
	Leap = 3,
	VenomousBite = 4,
	BatStorm = 5,
	BloodSuck = 6,
	PoisonSting = 7,
	Stomp = 8,
	WebEntagle = 9,
	EggOpen = 10,
	WebTrap = 11,
	Bite = 12,
	DrawOver = 13,
	Rattle = 14,
	Web = 15,
	BloodLeech = 16,
	Squished = 17,
	/// <summary>
	/// The second block restarts at one hundred; the block before it stops at seventeen.
	/// </summary>
	Charge = 100,
	Clawed = 101,
	GoblinNet = 102,
	Gore = 103,
	Kaboom = 104,
	ManaLeach = 105,
	ShamanHeal = 106,
	ShotOfWings = 107,
	Slam = 108,
	SoulSiphon = 109,
	TakingBreath = 110,
	TimePass = 111,
	WatchIt = 112,
	YouGoFirst = 113,
	Pierce = 114,
	GoblinFireBall = 115,
	/// <summary>
	/// MonsterCardEnum has a member with the same name but a different value, 116 here against 207
	/// there, so casting the integer between the two enums does not preserve the name.
	/// </summary>
	SpikesTrap = 116,
	Sting = 117,
	Firebolt = 118,
	/// <summary>
	/// The block at two hundred runs through 221, making it the longest consecutive run in this
	/// enum.
	/// </summary>
	Allucination = 200,
	Decay = 201,
	Enchant = 202,
	Eviscerate = 203,
	Growl = 204,
	Howl = 205,
	HealingPower = 206,
	Mutation = 207,
	NotAStone = 208,
	PoisonedSpores = 209,
	Regeneration = 210,
	Uhuhuh = 211,
	CrushIt = 212,
	Dig = 213,
	Dive = 214,
	Emerge = 215,
	Petrify = 216,
	Swallow = 217,
	Impale = 218,
	Fog = 219,
	Creepers = 220,
	Entangle = 221,
	/// <summary>
	/// The three hundred block holds only two values.
	/// </summary>
	Treasure = 300,
	Escape = 301,
	ArcaneBolt = 400,
	ArcaneExplosion = 401,
	ArcaneMissiles = 402,
	ArcaneWall = 403,
	ColdTouch = 404,
	FireBall = 405,
	FireWall = 406,
	FlameThrower = 407,
	FrostBolt = 408,
	IceNova = 409,
	IceWall = 410,
	Meteor = 411,
	/// <summary>
	/// The five hundred block holds twelve consecutive values, 500 through 511.
	/// </summary>
	BladeTwister = 500,
	BlindFury = 501,
	CounterMove = 502,
	DefensivePosition = 503,
	FuriousAttack = 504,
	Header = 505,
	Kick = 506,
	MightyBlow = 507,
	QuickAttack = 508,
	ShieldBash = 509,
	Taunt = 510,
	WarCry = 511,
	BackStab = 600,
	Bolas = 601,
	DestroyTrap = 602,
	PoisonedArrow = 603,
	PoisonedBlade = 604,
	PoisonedBomb = 605,
	PoisonedDart = 606,
	ShadowStep = 607,
	Shuriken = 608,
	SmokeBomb = 609,
	SneakAttack = 610,
	Stealth = 611,
	NailBomb = 612,
	Antidote = 700,
	BigHp = 701,
	MediumHp = 702,
	SmallHp = 703,
	AntiFire = 704,
	BigEp = 705,
	MediumEp = 706,
	SmallEp = 707,
	AntiCold = 708,
	BigMp = 709,
	MediumMp = 710,
	SmallMp = 711,
	/// <summary>
	/// The eight hundred block holds four values, 800 through 803.
	/// </summary>
	SpiderInfection = 800,
	SoulDrain = 801,
	StoneSkin = 802,
	Elite4 = 803,
	Assimilate = 900,
	BoneSpikes = 901,
	DemonicSpell = 902,
	Dismember = 903,
	Immersion = 904,
	GhostTouch = 905,
	Grab = 906,
	Horror = 907,
	Infection = 908,
	LifeLeach = 909,
	OrrificForm = 910,
	Possession = 911,
	Reanimate = 912,
	Scream = 913,
	Shapeshiffer = 914,
	Snap = 915,
	Souleating = 916,
	LostSouls = 917,
	Weakness = 918,
	DarkClaws = 919,
	/// <summary>
	/// The last block starts at one thousand and ends at 1008.
	/// </summary>
	ArcaneRay = 1000,
	Frammentation = 1001,
	FreezingRay = 1002,
	StoneBurst = 1003,
	StoneField = 1004,
	StoneWall = 1005,
	Centrifuge = 1006,
	EarthHeal = 1007,
	LaserBeam = 1008,
}
