/// <summary>
/// Names equipment kinds; None comes first, so it takes the implicit value zero.
/// </summary>
public enum EquipmentType
{
	None,
	Weapon,
	Armor,
	Amulet,
	Ring
}
