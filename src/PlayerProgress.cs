/*
 * Defines per-dungeon progress records, the ability and talent point pools, and PlayerData, which
 * gathers every player-side section into one serializable object. Each setter fires
 * Topic.SaveSpecificPlayerData with its section's file name: DungeonSettings,
 * SecretDungeonSettings, PlayerAbilities or PlayerTalents. PlayerData itself has only public
 * fields, so assigning a section or an array element directly fires nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Package.EventManager;
using Package.CustomLibrary;

/// <summary>
/// DungeonStatistic and SecretDungeonStatistic have the same fields. They differ only in the save
/// file name their setters pass, DungeonSettings here and SecretDungeonSettings there.
/// </summary>
[Serializable]
public class DungeonStatistic
{
	[SerializeField] bool paid;
	[SerializeField] bool unlocked;
	/// <summary>
	/// Range limits only the inspector. The setter accepts any int, such as 120 or -5.
	/// </summary>
	[Range(0, 100)][SerializeField] int completionPercent;

	public bool Paid
	{
		get
		{
			return paid;
		}

		set
		{
			paid = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.DungeonSettings);
		}
	}

	public bool Unlocked
	{
		get
		{
			return unlocked;
		}

		set
		{
			unlocked = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.DungeonSettings);
		}
	}

	public int CompletionPercent
	{
		get
		{
			return completionPercent;
		}

		set
		{
			completionPercent = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.DungeonSettings);
		}
	}
}

[Serializable]
public class SecretDungeonStatistic
{
	[SerializeField] bool paid;
	[SerializeField] bool unlocked;
	[Range(0, 100)][SerializeField] int completionPercent;

	public bool Paid
	{
		get
		{
			return paid;
		}

		set
		{
			paid = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.SecretDungeonSettings);
		}
	}

	public bool Unlocked
	{
		get
		{
			return unlocked;
		}

		set
		{
			unlocked = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.SecretDungeonSettings);
		}
	}

	public int CompletionPercent
	{
		get
		{
			return completionPercent;
		}

		set
		{
			completionPercent = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.SecretDungeonSettings);
		}
	}
}

[Serializable]
public class PlayerAbilities
{
	[Reorderable]
	[SerializeField] List<AbilityCardInstanceData> abilityCardOwned;
	/// <summary>
	/// Total, spent and free are three stored numbers, and no setter derives one from the others.
	/// Keeping free equal to total minus spent, for example 10 - 4 = 6, is left to the caller.
	/// </summary>
	[SerializeField] int totalAbilityPoints;
	[SerializeField] int spentAbilityPoints;
	[SerializeField] int freeAbilityPoints;
	/// <summary>
	/// Stored separately from the per-card EquippedQuantity values and not summed from them here.
	/// </summary>
	[SerializeField] int totalEquippedCards;


	public List<AbilityCardInstanceData> AbilityCardOwned
	{
		get
		{
			return abilityCardOwned;
		}

		set
		{
			abilityCardOwned = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerAbilities);
		}
	}

	public int TotalAbilityPoints
	{
		get
		{
			return totalAbilityPoints;
		}

		set
		{
			totalAbilityPoints = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerAbilities);
		}
	}

	public int SpentAbilityPoints
	{
		get
		{
			return spentAbilityPoints;
		}

		set
		{
			spentAbilityPoints = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerAbilities);
		}
	}

	public int FreeAbilityPoints
	{
		get
		{
			return freeAbilityPoints;
		}

		set
		{
			freeAbilityPoints = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerAbilities);
		}
	}

	public int TotalEquippedCards
	{
		get
		{
			return totalEquippedCards;
		}

		set
		{
			totalEquippedCards = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerAbilities);
		}
	}
}

[Serializable]
public class PlayerTalents
{
	[Reorderable]
	[SerializeField] List<TalentCardInstanceData> talentCardOwned;
	/// <summary>
	/// This is the same independent triple as the ability points: setting spent doesn't change
	/// free.
	/// </summary>
	[SerializeField] int totalTalentPoints;
	[SerializeField] int spentTalentPoints;
	[SerializeField] int freeTalentPoints;

	public List<TalentCardInstanceData> TalentCardOwned
	{
		get
		{
			return talentCardOwned;
		}

		set
		{
			talentCardOwned = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerTalents);
		}
	}

	public int TotalTalentPoints
	{
		get
		{
			return totalTalentPoints;
		}

		set
		{
			totalTalentPoints = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerTalents);
		}
	}

	public int SpentTalentPoints
	{
		get
		{
			return spentTalentPoints;
		}

		set
		{
			spentTalentPoints = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerTalents);
		}
	}

	public int FreeTalentPoints
	{
		get
		{
			return freeTalentPoints;
		}

		set
		{
			freeTalentPoints = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerTalents);
		}
	}
}

[Serializable]
public class PlayerData
{
	/// <summary>
	/// Each section's setters pass a different PlayerDataFileName, so a change in one section names
	/// only that section's file.
	/// </summary>
	public PlayerStats playerStats;
	public PlayerEconomy playerEconomy;
	public PlayerAbilities playerAbilities;
	public PlayerTalents playerTalents;
	/// <summary>
	/// The element setters fire their save topic, while replacing either array, or an entry in it,
	/// fires nothing.
	/// </summary>
	public DungeonStatistic[] dungeonsStatistic;
	public SecretDungeonStatistic[] secretDungeonStatistic;
}
