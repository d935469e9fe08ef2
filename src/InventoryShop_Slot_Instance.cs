/*
 * Six slots are numbered from zero to five and None is minus one, so the default of zero is
 * FirstSlot.
 */
using UnityEngine;
using UnityEngine.Events;

public enum InventoryShop_Slot_Instance
{
	None = -1,
	FirstSlot = 0,
	SecondSlot = 1,
	ThirdSlot = 2,
	FourthSlot = 3,
	FifthSlot = 4,
	SixthSlot = 5,
}
