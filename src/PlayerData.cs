/*
 * Holds the player's stat sheet: experience and level counters, life, energy, mana and defense,
 * location, sound setting and save counters. PlayerExperience and PlayerStats setters fire
 * Topic.SaveSpecificPlayerData with PlayerDataFileName.PlayerStats, so a change to the nested
 * experience object saves under the stats file. SecondaryStat saves under PlayerEconomy instead.
 * While a dungeon scene is active, it also fires a recalculation topic for its stat. Every setter
 * fires its topics on each assignment, changed or not.
 */
using System;
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine;

[Serializable]
public class PlayerExperience
{
	/// <summary>
	/// These six values are stored independently: no setter here compares exp with the needed
	/// amount or changes a level.
	/// </summary>
	[SerializeField] int currentPermanentLevel;
	[SerializeField] int currentPermanentExp;
	[SerializeField] int expNeededToNextPermanentLevel;
	[SerializeField] int currentDungeonLevel;
	[SerializeField] int currentDungeonExp;
	[SerializeField] int expNeededToNextDungeonLevel;

	public int CurrentPermanentLevel
	{
		get
		{
			return currentPermanentLevel;
		}
		set
		{
			currentPermanentLevel = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerStats);
		}
	}

	public int CurrentPermanentExp
	{
		get
		{
			return currentPermanentExp;
		}

		set
		{
			currentPermanentExp = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerStats);
		}
	}

	public int CurrentDungeonLevel
	{
		get
		{
			return currentDungeonLevel;
		}
		set
		{
			currentDungeonLevel = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerStats);
		}
	}

	public int CurrentDungeonExp
	{
		get
		{
			return currentDungeonExp;
		}
		set
		{
			currentDungeonExp = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerStats);
		}
	}

	public int ExpNeededToNextPermanentLevel
	{
		get
		{
			return expNeededToNextPermanentLevel;
		}
		set
		{
			expNeededToNextPermanentLevel = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerStats);
		}
	}

	public int ExpNeededToNextDungeonLevel
	{
		get
		{
			return expNeededToNextDungeonLevel;
		}
		set
		{
			expNeededToNextDungeonLevel = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerStats);
		}
	}
}

[Serializable]
public class PlayerStats
{
	/// <summary>
	/// The save counters are strings starting at "0", not ints, so any arithmetic on them needs
	/// parsing first.
	/// </summary>
	[SerializeField] string localSaveCounter = "0";
	[SerializeField] string remoteSaveCounter = "0";
	[SerializeField] ClassWarriorRogueMage classChoice;
	[SerializeField] int currentLife;
	[SerializeField] int currentEnergy;
	[SerializeField] int currentMana;
	[SerializeField] int currentDefense;
	[SerializeField] PlayerExperience playerExperience;
	[SerializeField] DungeonName dungeonToUnlock;
	/// <summary>
	/// This field's casing differs from the WherePlayerIs property. Unity serializes by field name,
	/// so renaming the field stops stored values from loading into it.
	/// </summary>
	[SerializeField] SceneName wherePlayeris;
	[SerializeField] bool abilityStop;
	/// <summary>
	/// Defaults to true, so a fresh PlayerStats starts with sound enabled.
	/// </summary>
	[SerializeField] bool soundEnabled = true;

	public string LocalSaveCounter
	{
		get
		{
			return localSaveCounter;
		}
		set
		{
			localSaveCounter = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerStats);
		}
	}

	public string RemoteSaveCounter
	{
		get
		{
			return remoteSaveCounter;
		}
		set
		{
			remoteSaveCounter = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerStats);
		}
	}

	public ClassWarriorRogueMage ClassChoice
	{
		get
		{
			return classChoice;
		}
		set
		{
			classChoice = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerStats);
		}
	}

	public int CurrentLife
	{
		get
		{
			return currentLife;
		}
		set
		{
			currentLife = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerStats);
		}
	}

	public int CurrentEnergy
	{
		get
		{
			return currentEnergy;
		}
		set
		{
			currentEnergy = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerStats);
		}
	}

	public int CurrentMana
	{
		get
		{
			return currentMana;
		}
		set
		{
			currentMana = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerStats);
		}
	}

	public int CurrentDefense
	{
		get
		{
			return currentDefense;
		}
		set
		{
			currentDefense = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerStats);
		}
	}

	public DungeonName DungeonToUnlock
	{
		get
		{
			return dungeonToUnlock;
		}
		set
		{
			dungeonToUnlock = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerStats);
		}
	}

	public SceneName WherePlayerIs
	{
		get
		{
			return wherePlayeris;
		}
		set
		{
			wherePlayeris = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerStats);
		}
	}

	/// <summary>
	/// Replacing the whole experience object fires the save here. Edits made through its own
	/// setters fire the same PlayerStats topic themselves.
	/// </summary>
	public PlayerExperience PlayerExperience
	{
		get
		{
			return playerExperience;
		}
		set
		{
			playerExperience = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerStats);
		}
	}

	public bool AbilityStop
	{
		get
		{
			return abilityStop;
		}
		set
		{
			abilityStop = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerStats);
		}
	}

	public bool SoundEnabled
	{
		get
		{
			return soundEnabled;
		}
		set
		{
			soundEnabled = value;
			// Mute or Unmute fires before the save topic, and it fires even when the value is
			// unchanged, so setting true twice sends Unmute twice.
			if (soundEnabled)
				EventManager.Invoke(SoundManagerTopics.Unmute);
			else
				EventManager.Invoke(SoundManagerTopics.Mute);
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerStats);
		}
	}
}


[Serializable]
public class SecondaryStat
{
	/// <summary>
	/// Because the field is named value, the setter must write this.value to reach the field rather
	/// than the implicit setter parameter.
	/// </summary>
	[SerializeField] int value;
	public BuffEquipmentCard statName;

	public int Value
	{
		get
		{
			return value;
		}
		set
		{
			this.value = value;
			// The save fires before the scene check, so the buff is saved in every scene, while
			// recalculation runs only in the dungeon scenes.
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerEconomy);
			// The enum's name is joined to a suffix: DungeonGame + "_16x9" gives
			// "DungeonGame_16x9". Any other active scene, including one named plain DungeonGame,
			// skips recalculation.
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(SceneName.DungeonGame + "_16x9") || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals(SceneName.DungeonGame + "_4x3"))
			{
				// Only Health, Energy and Mana have a recalculation topic; any other statName is
				// saved but triggers nothing more.
				switch (statName)
				{
					case BuffEquipmentCard.Health:
						EventManager.Invoke(Topic.RecalculateMaxHealth);
						break;
					case BuffEquipmentCard.Energy:
						EventManager.Invoke(Topic.RecalculateMaxEnergy);
						break;
					case BuffEquipmentCard.Mana:
						EventManager.Invoke(Topic.RecalculateMaxMana);
						break;
				}
			}
		}
	}
}
