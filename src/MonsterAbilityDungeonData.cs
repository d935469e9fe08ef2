/*
 * Monster ability entry plus an unserialized reference to its card instance.
 */
using System;
using UnityEngine;

[Serializable]
public class MonsterAbilityDungeonData : AbilityDungeonDataBaseClass {
    [NonSerialized] public GameObject cardInstance;
}
