/// <summary>
/// Enemy slots are zero to two and player slots three to five, whereas PlayerSlotEnum numbers
/// players zero to two.
/// </summary>
public enum SlotEnum
{
	None = -1,
	LeftEnemy = 0,
	MidEnemy = 1,
	RightEnemy = 2,
	LeftPlayer = 3,
	MidPlayer = 4,
	RightPlayer = 5,
}
