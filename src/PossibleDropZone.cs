/*
 * Drop zones are numbered from zero to four and None is minus one, so the default of zero is
 * PlayerStatsPanel.
 */
using UnityEngine;
using UnityEngine.Events;

public enum PossibleDropZone
{
	None = -1,
	PlayerStatsPanel = 0,
	PlayerDeck = 1,
	LeftEnemy = 2,
	MidEnemy = 3,
	RightEnemy = 4,
}
