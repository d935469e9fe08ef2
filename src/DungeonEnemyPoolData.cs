/*
 * Create-menu asset listing enemy pools. Each pool has a level and candidate combos. Each combo
 * sets a monster and a trap for the left, mid and right positions and is paired with an integer
 * stored in the field proability.
 */
using System;
using Package.CustomLibrary;
using UnityEngine;

[System.Serializable]
public class EnemyPoolElement : ElementNameBaseClass
{
    public int poolLevel;
    public EnemyComboGeneration[] enemyPossibleCombos;
}

[System.Serializable]
public class EnemyCombo : ElementNameBaseClass
{
    public MonsterCardEnum leftMonster;
    public MonsterCardEnum midMonster;
    public MonsterCardEnum rightMonster;
    public TrapCardEnum leftTrap;
    public TrapCardEnum midTrap;
    public TrapCardEnum rightTrap;
}

[System.Serializable]
public class EnemyComboGeneration
{
    public EnemyCombo EnemyCombo;
    public int proability;
}

[CreateAssetMenu()]
public class DungeonEnemyPoolData : ScriptableObject
{
    public EnemyPoolElement[] enemyPools;
}
