/*
 * Serializable holder of two lists of ability or trap logic entries, top and bottom.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class LogicEffectClass
{
    [SerializeField]
    public List<AbilityAndTrapClass.LogicAbilityTrap> topEffectsLogic;
    [SerializeField]
    public List<AbilityAndTrapClass.LogicAbilityTrap> botEffectsLogic;

}
