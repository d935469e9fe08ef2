/*
 * Eight members are explicitly numbered from zero to seven without gaps;
 * ActivateSpecificCardGraphic is the zero default.
 */
using UnityEngine;
using UnityEngine.UI;

public enum Inventory_Topics
{
	ActivateSpecificCardGraphic = 0,
	InstantiateCard = 1,
	GetCommonCardBackRequest = 2,
	GetEmptySlotRequest = 3,
	ShowCards = 4,
	RemoveAllCards = 5,
	GetSoldImageRequest = 6,
	RefreshCardsGoldValue = 7,
}
