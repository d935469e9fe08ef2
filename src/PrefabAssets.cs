/*
 * Central Create-menu asset. It holds the player's ability and talent databases, one element per
 * dungeon bundling that dungeon's card databases, settings, sprites and loot tables, shared UI
 * animation constants, and the coefficients of an experience curve.
 */
using UnityEngine;

/// <summary>
/// Keyed by dungeonName. The four card databases are separate ScriptableObject assets that are
/// referenced here, not copied.
/// </summary>
[System.Serializable]
public class DungeonScriptableElement : ElementNameBaseClass
{
    public DungeonName dungeonName;
    public EquipmentCardAssetsDatabase equipmentCardAssetsDatabase;
    public MonsterAbilityCardAssetsDatabase monsterAbilityCardAssetsDatabase;
    public MonsterCardAssetsDatabase monsterCardAssetsDatabase;
    public TrapCardAssetsDatabase trapCardAssetsDatabase;
    public DungeonSettings dungeonSettings;
    public DungeonAssets dungeonAssets;
    public DungeonLootTable[] dungeonLootTables;
}

/// <summary>
/// Timing values for fade, scale and move transitions, plus a multiplier for smooth variation
/// speed.
/// </summary>
[System.Serializable]
public class UiMethodConstantValues
{
    public float fadeInTime;
    public float scaleInTime;
    public float moveInTime;
    public float fadeOutTime;
    public float scaleOutTime;
    public float smoothVariationSpeedMultiplier;
}

/// <summary>
/// Coefficients are integers. With a=2, b=3 and c=5, x=4 gives 2·16 + 3·4 + 5 = 49.
/// </summary>
[System.Serializable]
public class ExperienceEquation
{
    //the functions is as: ax^2 + bx + c where a is for the secondGradeCoefficient, b is for firstGradeCoefficient and c is for KnownTerm.
    public int secondGradeCoefficient;
    public int firstGradeCoefficient;
    public int knownTerm;
}

[System.Serializable]
public class DungeonAssets
{
    public Sprite emptyMonsterSlot;
    public Sprite monsterDeck;
    public GameObject decorationPrefab;
}

[System.Serializable]
public class DungeonSettings
{
    public int goldRequest;
}

/// <summary>
/// Lists the equipment cards that a chest of the given rarity can contain.
/// </summary>
[System.Serializable]
public class DungeonLootTable
{
    public RarityCard chestRarity;
    public EquipmentCardEnum[] possibleCards;
}

[System.Serializable]
public class PlayerScriptables
{
    public AbilityCardAssetsDatabase abilityCardAssetsDatabase;
    public TalentCardAssetsDatabase talentCardAssetsDatabase;
}

[CreateAssetMenu()]
public class PrefabAssets : ScriptableObject
{
    public PlayerScriptables playerScriptables;
    public DungeonScriptableElement[] dungeonScriptableElement;
    public UiMethodConstantValues uiMethodConstantValues;
    public ExperienceEquation experienceEquation;
}
