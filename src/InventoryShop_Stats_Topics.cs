/*
 * Four members are explicitly numbered from zero to three; SetVariationValueText is the default.
 */
using UnityEngine;
using UnityEngine.Events;

public enum InventoryShop_Stats_Topics
{
	SetVariationValueText = 0,
	ResetColorText = 1,
	UpdateSavedValue = 2,
	GetDefaultColor = 3,
}
