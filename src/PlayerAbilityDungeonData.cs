/*
 * Player ability entry that adds serialized card instance data to the base.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class PlayerAbilityDungeonData : AbilityDungeonDataBaseClass {
    [SerializeField] public AbilityCardInstanceData abilityCardInstanceData;
}
