/*
 * Serialized monster state: its identity, instance data, abilities, a five-entry cast pattern and
 * an index choosing the ability to cast.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MonsterDungeonData {
    public PossibleEnemies enemyName;
    public PossibleEnemiesInstanceData possibleEnemiesInstanceData;
    public List<AbilityDungeonDataBaseClass> abilities;
    public MonsterAbilityDungeonData[] pattern = new MonsterAbilityDungeonData[5];
    public int abilityToCastIndex;
}
