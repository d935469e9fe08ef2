/*
 * Contract that returns a GameObject built from enemy instance data and a dungeon name.
 */
using UnityEngine;
using UnityEngine.Events;

public interface IEnemyDeckOwner
{
	GameObject TakeAndGiveEnemyCard(PossibleEnemiesInstanceData _possibleEnemiesInstanceData, DungeonName _dungeonName);
}
