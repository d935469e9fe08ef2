/*
 * None is minus one, so an unassigned turn value of zero reads as PlayerTurn, not None.
 */
using UnityEngine;
using UnityEngine.Events;

public enum GameTurnEnum
{
	None = -1,
	PlayerTurn = 0,
	EnemyTurn = 1,
}
