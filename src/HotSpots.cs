/// <summary>
/// Numbers screen points from minus one to thirty-nine with no gaps, so a default value is
/// PlayerShield, not None. Player entries occupy zero to thirteen and EnemyDeck is fourteen. Each
/// enemy position then takes six consecutive values: the position, shield, life, poison, fire and
/// ice, starting at fifteen, twenty-one and twenty-seven. Inventory gold and the six slots fill
/// thirty-three to thirty-nine.
/// </summary>
public enum HotSpots
{
	None = -1,
	PlayerShield = 0,
	PlayerLife = 1,
	PlayerEnergy = 2,
	PlayerMana = 3,
	PlayerGold = 4,
	PlayerPoisonMarker = 5,
	PlayerFireMarker = 6,
	PlayerIceMarker = 7,
	PlayerInvulnerabilityMarker = 8,
	Player_Exp = 9,
	PlayerDeck = 10,
	LeftPlayer = 11,
	MidPlayer = 12,
	RightPlayer = 13,
	EnemyDeck = 14,
	LeftEnemy = 15,
	LeftEnemyShield = 16,
	LeftEnemyLife = 17,
	LeftEnemyPoisonMarker = 18,
	LeftEnemyFireMarker = 19,
	LeftEnemyIceMarker = 20,
	MidEnemy = 21,
	MidEnemyShield = 22,
	MidEnemyLife = 23,
	MidEnemyPoisonMarker = 24,
	MidEnemyFireMarker = 25,
	MidEnemyIceMarker = 26,
	RightEnemy = 27,
	RightEnemyShield = 28,
	RightEnemyLife = 29,
	RightEnemyPoisonMarker = 30,
	RightEnemyFireMarker = 31,
	RightEnemyIceMarker = 32,
	InventoryGold = 33,
	InventoryFirstSlot = 34,
	InventorySecondSlot = 35,
	InventoryThirdSlot = 36,
	InventoryFourthSlot = 37,
	InventoryFifthSlot = 38,
	InventorySixthSlot = 39,
}
