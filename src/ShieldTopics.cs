/*
 * Members start at one, so the default of zero matches neither ArmorStateChanged nor
 * ReinitializeShieldValue.
 */
using UnityEngine;
using UnityEngine.UI;

public enum ShieldTopics
{
	ArmorStateChanged = 1,
	ReinitializeShieldValue = 2,
}
