/*
 * Serializable ability entry naming an ability and its logic effect; both coroutine lists are
 * excluded from serialization.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AbilityDungeonDataBaseClass {
    public PossibleAbilities abilityName;
    public LogicEffectClass logicEffectClass;
    [NonSerialized] public List<IEnumerator> topEffectActions;
    [NonSerialized] public List<IEnumerator> botEffectActions;
}
