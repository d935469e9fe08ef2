/*
 * Nine stats are numbered from zero to eight; Life is the default zero value.
 */
using UnityEngine;
using UnityEngine.Events;

public enum PrimaryStat
{
	Life = 0,
	Shield = 1,
	Energy = 2,
	Mana = 3,
	FireMarker = 4,
	PoisonMarker = 5,
	IceMarker = 6,
	InvulnerabilityMarker = 7,
	Gold = 8,
}
