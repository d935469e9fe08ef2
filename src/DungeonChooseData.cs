/*
 * Holds the dungeon-selection state: a tutorial flag and an unlocked-dungeon count. Each property
 * setter fires Topic.SaveSpecificGameData with GameDataFileName.DungeonChooseData, even when the
 * assigned value is unchanged.
 */
using System;
using Package.EventManager;
using UnityEngine;

[Serializable]
public class DungeonChooseData
{
	[SerializeField] bool dungeonChooseTutorialIsCompleted;
	/// <summary>
	/// A freshly constructed instance starts with one unlocked dungeon.
	/// </summary>
	[SerializeField] int numberOfUnlockedDungeons = 1;

	public DungeonChooseData()
	{
	}

	public int NumberOfUnlockedDungeons
	{
		get
		{
			return numberOfUnlockedDungeons;
		}
		set
		{
			numberOfUnlockedDungeons = value;
			EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.DungeonChooseData);
		}
	}

	public bool DungeonChooseTutorialIsCompleted
	{
		get
		{
			return dungeonChooseTutorialIsCompleted;
		}
		set
		{
			dungeonChooseTutorialIsCompleted = value;
			EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.DungeonChooseData);
		}
	}
}
