/*
 * Three player slots are numbered from zero to two and None is minus one, so the default of zero
 * is LeftPlayer.
 */
using UnityEngine;
using UnityEngine.Events;

public enum PlayerSlotEnum
{
	None = -1,
	LeftPlayer = 0,
	MidPlayer = 1,
	RightPlayer = 2,
}
