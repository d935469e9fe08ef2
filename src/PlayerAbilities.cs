/*
 * Per-card ability state: the card enum is fixed at construction, and the equipped count and level
 * setters fire the PlayerAbilities save topic.
 */
using System;
using UnityEngine;
using Package.EventManager;
using Package.CustomLibrary;


[Serializable]
public class AbilityCardInstanceData
{
	[SerializeField] AbilityCardEnum abilityCardEnum;
	/// <summary>
	/// Range bounds only the inspector slider. The setters don't clamp, so code can store 21 or
	/// 100.
	/// </summary>
	[Range(0, 20)][SerializeField] int equippedQuantity;
	[Range(0, 99)][SerializeField] int cardLevel;

	public AbilityCardInstanceData(AbilityCardEnum _abilityCardEnum)
	{
		abilityCardEnum = _abilityCardEnum;
	}

	public int EquippedQuantity
	{
		get
		{
			return equippedQuantity;
		}
		set
		{
			equippedQuantity = value;
			EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerAbilities);
		}
	}

	public AbilityCardEnum AbilityCardEnum
	{
		get
		{
			return abilityCardEnum;
		}
	}

	public int CardLevel
	{
		get
		{
			return cardLevel;
		}
		set
		{
			cardLevel = value;
			// Skips the save topic outside play mode, so editor-time level edits fire nothing.
			if (Application.isPlaying)
				EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerAbilities);
		}
	}
}

[Serializable]
public class TalentCardInstanceData
{
}
