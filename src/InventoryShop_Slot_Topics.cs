/*
 * Five members are explicitly numbered from zero to four; ChangeTargetGraphic is the default.
 */
using UnityEngine;
using UnityEngine.Events;

public enum InventoryShop_Slot_Topics
{
	ChangeTargetGraphic = 0,
	GetButtonRequest = 1,
	GetRectTransformRequest = 2,
	FadeOut = 3,
	ResetListener = 4,
}
