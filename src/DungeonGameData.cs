/*
 * Stores the running state of a dungeon and the per-enemy snapshot records used inside it.
 * DungeonGameData wraps serialized fields in properties whose setters fire
 * Topic.SaveSpecificGameData with GameDataFileName.DungeonGameData, so only whole-value
 * assignments reach that topic. PossibleEnemiesInstanceData is a plain record with public fields.
 * Its second constructor fills health, defense and experience by invoking three request topics
 * with the enemy and the dungeon.
 */
using System;
using System.Collections.Generic;
using Package.EventManager;
using UnityEngine;

[Serializable]
public class DungeonGameData
{
	[SerializeField] bool notFirstTime;
	[SerializeField] DungeonInstanceData dungeonInstanceData;
	[SerializeField] List<MonsterDungeonData> levelMonsters;
	[SerializeField] List<PlayerAbilityDungeonData> playerDeck;
	[SerializeField] int currentIceMarkerValue;
	[SerializeField] int currentPoisonMarkerValue;
	[SerializeField] int currentFireMarkerValue;
	[SerializeField] int currentInvulnerabilityMarkerValue;
	[SerializeField] ChestDungeonGameData[] chestsData;

	public DungeonGameData()
	{
	}

	public bool NotFirstTime
	{
		get
		{
			return notFirstTime;
		}
		set
		{
			notFirstTime = value;
			EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.DungeonGameData);
		}
	}

	/// <summary>
	/// Adding to or removing from the returned list in place bypasses this setter, so no save topic
	/// fires until a list, or some other property, is assigned.
	/// </summary>
	public List<MonsterDungeonData> LevelMonsters
	{
		get
		{
			return levelMonsters;
		}
		set
		{
			levelMonsters = value;
			EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.DungeonGameData);
		}
	}

	public DungeonInstanceData DungeonInstanceData
	{
		get
		{
			return dungeonInstanceData;
		}
		set
		{
			dungeonInstanceData = value;
			EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.DungeonGameData);
		}
	}

	public List<PlayerAbilityDungeonData> PlayerDeck
	{
		get
		{
			return playerDeck;
		}
		set
		{
			playerDeck = value;
			EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.DungeonGameData);
		}
	}


	public int CurrentIceMarkerValue
	{
		get
		{
			return currentIceMarkerValue;
		}
		set
		{
			currentIceMarkerValue = value;
			EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.DungeonGameData);
		}
	}

	public int CurrentPoisonMarkerValue
	{
		get
		{
			return currentPoisonMarkerValue;
		}
		set
		{
			currentPoisonMarkerValue = value;
			EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.DungeonGameData);
		}
	}

	public int CurrentFireMarkerValue
	{
		get
		{
			return currentFireMarkerValue;
		}
		set
		{
			currentFireMarkerValue = value;
			EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.DungeonGameData);
		}
	}

	public int CurrentInvulnerabilityMarkerValue
	{
		get
		{
			return currentInvulnerabilityMarkerValue;
		}
		set
		{
			currentInvulnerabilityMarkerValue = value;
			EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.DungeonGameData);
		}
	}

	/// <summary>
	/// The same holds for the array: writing to one of its elements fires nothing, and only
	/// assigning a new array does.
	/// </summary>
	public ChestDungeonGameData[] ChestsData
	{
		get
		{
			return chestsData;
		}
		set
		{
			chestsData = value;
			EventManager.Invoke(Topic.SaveSpecificGameData, GameDataFileName.DungeonGameData);
		}
	}
}

[Serializable]
public class PossibleEnemiesInstanceData
{
	public PossibleEnemies enemyName;
	public int currentHealth;
	public int maxHealth;
	public int currentDefense;
	public int currentFireMarker;
	public int currentPoisonMarker;
	public int currentIceMarker;
	public int currentInvulnerabilityMarker;
	public int baseDefense;
	public int expGiven;
	public bool isDead;

	/// <summary>
	/// Builds a record from any enum by its name, and Enum.Parse throws ArgumentException when that
	/// name has no PossibleEnemies member. maxHealth becomes -1 and every other number stays 0.
	/// </summary>
	public PossibleEnemiesInstanceData(Enum _name)
	{
		enemyName = (PossibleEnemies)Enum.Parse(typeof(PossibleEnemies), _name.ToString());
		maxHealth = -1;
	}

	public PossibleEnemiesInstanceData(PossibleEnemies _enemyName, DungeonName _dungeon)
	{
		enemyName = _enemyName;
		maxHealth = EventManager.Invoke<int, PossibleEnemies, DungeonName>(Topic.PossibleEnemyHealthRequest, _enemyName, _dungeon);
		baseDefense = EventManager.Invoke<int, PossibleEnemies, DungeonName>(Topic.PossibleEnemyDefenseRequest, _enemyName, _dungeon);
		expGiven = EventManager.Invoke<int, PossibleEnemies, DungeonName>(Topic.PossibleEnemyExpGivenRequest, _enemyName, _dungeon);

		// The current values start equal to the requested ones, so a failed health request of -1
		// also leaves currentHealth at -1. The warning below only reports this, and the record is
		// kept as it is.
		currentHealth = maxHealth;
		currentDefense = baseDefense;
		if (maxHealth == -1)
		{
			Debug.LogWarning("There is problem requesting maxHealth to this enemyName " + _enemyName + " of this dungeon " + _dungeon + "\n");
		}
	}
}
