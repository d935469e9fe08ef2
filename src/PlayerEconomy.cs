/*
 * Tracks the player's gold, owned and equipped equipment cards, base and max values for life, mana
 * and energy, and an array of equipment buffs. Each setter fires Topic.SaveSpecificPlayerData with
 * PlayerDataFileName.PlayerEconomy, and the gold setter fires an achievement topic first. The buff
 * entries are SecondaryStat objects, which fire the same save topic when their Value changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Package.CustomLibrary;
using Package.EventManager;

[Serializable]
public class PlayerEconomy
{
  /// <summary>
  /// Both lists hold EquipmentCardInstanceData, whose own setters fire nothing, and editing a list
  /// in place skips these setters too. A Sold or Equipped change therefore reaches the save topic
  /// only when some other setter fires it.
  /// </summary>
  [Reorderable]
  [SerializeField] List<EquipmentCardInstanceData> equipmentCardOwned;
  [Reorderable]
  [SerializeField] List<EquipmentCardInstanceData> equippedCards;
  [SerializeField] int currentGold;
  [SerializeField] int goldNeededToResetAbilities;
  [SerializeField] int baseLife;
  [SerializeField] int baseMana;
  [SerializeField] int baseEnergy;
  /// <summary>
  /// The max values are stored alongside the base ones and are not derived from them here. Nothing
  /// in this class updates maxLife when baseLife or a buff changes.
  /// </summary>
  [SerializeField] int maxLife;
  [SerializeField] int maxMana;
  [SerializeField] int maxEnergy;
  [SerializeField] SecondaryStat[] equipmentBuffs;


  public List<EquipmentCardInstanceData> EquipmentCardOwned
  {
    get
    {
      return equipmentCardOwned;
    }
    set
    {
      equipmentCardOwned = value;
      EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerEconomy);
    }
  }

  public List<EquipmentCardInstanceData> EquippedCards
  {
    get
    {
		return equippedCards;
    }
    set
    {
		equippedCards = value;
		EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerEconomy);
    }
  }

  public int CurrentGold
  {
    get
    {
      return currentGold;
    }
    set
    {
      currentGold = value;
      // Fires SetAchievement with MoneyBronze on every gold assignment, including spending and
      // unchanged values, before the save topic. Only the achievement name is passed, not the gold
      // amount.
      EventManager.Invoke(AchievementTopics.SetAchievement, AchievementName.MoneyBronze);
      EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerEconomy);
    }
  }

  public int MaxLife
  {
    get
    {
      return maxLife;
    }

    set
    {
      maxLife = value;
      EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerEconomy);
    }
  }

  public int MaxMana
  {
    get
    {
      return maxMana;
    }

    set
    {
      maxMana = value;
      EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerEconomy);
    }
  }

  public int MaxEnergy
  {
    get
    {
      return maxEnergy;
    }

    set
    {
      maxEnergy = value;
      EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerEconomy);
    }
  }

  public int GoldNeededToResetAbilities
  {
    get
    {
      return goldNeededToResetAbilities;
    }
    set
    {
      goldNeededToResetAbilities = value;
      EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerEconomy);
    }
  }

  public SecondaryStat[] EquipmentBuffs
  {
    get
    {
      return equipmentBuffs;
    }
    set
    {
      equipmentBuffs = value;
      EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerEconomy);
    }
  }

  public int BaseLife
  {
    get
    {
      return baseLife;
    }

    set
    {
      baseLife = value;
      EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerEconomy);
    }
  }

  public int BaseMana
  {
    get
    {
      return baseMana;
    }

    set
    {
      baseMana = value;
      EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerEconomy);
    }
  }

  public int BaseEnergy
  {
    get
    {
      return baseEnergy;
    }

    set
    {
      baseEnergy = value;
      EventManager.Invoke(Topic.SaveSpecificPlayerData, PlayerDataFileName.PlayerEconomy);
    }
  }
}
