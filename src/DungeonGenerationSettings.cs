/*
 * Serializable data that describes how a dungeon is generated. It sets how many levels and crosses
 * appear and with what chance, which monster pool each level draws from, and the enemy trios and
 * loot rarities with their percent chances, plus the two final monsters and the boss. Most classes
 * derive from DungeonScriptableElementName, whose SetElementName overloads build a readable label
 * from the given values into the inherited elementName.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class DungeonScriptableElementName : ElementNameBaseClass
{
    public enum ElementNameMode { LevelProbability, LevelPoolLevel, EndNodeProbability, CrossProbability}
    /// <summary>
    /// The meaning of both ints depends on the mode: LevelProbability with 5 and 30 gives "5 Levels
    /// will have 30% generation chance", while in EndNodeProbability _levelNumber is the offset
    /// below the boss level. Any other enum value leaves elementName unchanged.
    /// </summary>
    public void SetElementName(int _levelNumber, int _poolNumber, ElementNameMode _nameMode)
    {
        switch (_nameMode)
        {
            case ElementNameMode.LevelProbability:
                elementName = _levelNumber + " Levels will have " + _poolNumber + "% generation chance";
                break;
            case ElementNameMode.LevelPoolLevel:
                elementName = "At Level " + _levelNumber + " there will be a Combo Taken by Pool Level " + _poolNumber;
                break;
            case ElementNameMode.EndNodeProbability:
                elementName = "Every Cross will have a " + _poolNumber + "% chance to reach the boss level minus " + _levelNumber;
                break;
            case ElementNameMode.CrossProbability:
                elementName = _levelNumber + " Crosses will have " + _poolNumber + "% generation chance";
                break;
        }

    }


    public void SetElementName(int _levelNumber)
    {
        elementName = _levelNumber + " Pool Level";
    }

    /// <summary>
    /// Enum values are concatenated through their names, so the label reads like "A + B + C has a
    /// 20% spawning chance".
    /// </summary>
    public void SetElementName(int _probability, PossibleEnemies _enemy1, PossibleEnemies _enemy2, PossibleEnemies _enemy3)
    {
        elementName = _enemy1 + " + " + _enemy2 + " + " + _enemy3 + " has a " + _probability + "% spawning chance";
    }
    
    public void SetElementName(int _probability, RarityCard _rarity)
    {
        elementName = _probability + "% to drop a " + _rarity + " Equipment Card ";
    }
}
[System.Serializable]
public class IntNumberProbability : DungeonScriptableElementName
{
    /// <summary>
    /// Range attributes only limit values edited in the Unity inspector; values assigned from code
    /// are not clamped.
    /// </summary>
    [Range(0, 20)]
    public int chosenNumber;
    [Range(0, 100)]
    public int probability;
}
[System.Serializable]
public class DungeonGenerationSettings
{
    public DungeonName dungeonName;

    public LevelsGeneration[] levelsGeneration;

    public CrossesGeneration[] crossesGeneration;

    public List<MonsterPool> monsterPools;

    /// <summary>
    /// Uses the same combo type as the monster pools, so loot-room entries are enemy trios with a
    /// chance.
    /// </summary>
    public MonsterComboGeneration[] lootRoomPool;

    public PossibleEnemies leftFinalMonster;

    public PossibleEnemies Boss;

    public PossibleEnemies rightFinalMonster;




}
[System.Serializable]
public class LevelPoolLink : DungeonScriptableElementName
{
    public int level;
    /// <summary>
    /// Limited to 1–12 in the inspector, while level has no range limit.
    /// </summary>
    [Range(1, 12)]
    public int poolLevel;
}


[System.Serializable]
public class LevelsGeneration:IntNumberProbability
{
    public List<LevelPoolLink> levelPoolLink;
}

[System.Serializable]
public class CrossesGeneration : IntNumberProbability
{
    public EndCrossPointGeneration[] endCrossPointGeneration;
}
[System.Serializable]
public class EndCrossPointGeneration : DungeonScriptableElementName
{
    /// <summary>
    /// A negative offset counted back from the end node, from -1 down to -50.
    /// </summary>
    [Range(-50, -1)]
    public int byEndNodeLevel;
    [Range(0, 100)]
    public int probability;
}




[System.Serializable]
public class MonsterPool : DungeonScriptableElementName
{
    public int level;
    public MonsterComboGeneration[] monsterComboGenerations;

    public LootGeneration[] lootGenerations;
}
[System.Serializable]
public class MonsterComboGeneration : DungeonScriptableElementName
{
    public PossibleEnemies leftMonster;
    public PossibleEnemies midMonster;
    public PossibleEnemies rightMonster;
    [Range(0, 100)]
    public int probability;
}
[System.Serializable]
public class LootGeneration : DungeonScriptableElementName
{
    public RarityCard rarity;
    [Range(0, 100)]
    public int probability;
}
