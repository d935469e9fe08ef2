/*
 * Card subclass that adds top and bottom effect lists for an enemy ability.
 */
using UnityEngine;

public class EnemyAbilityCard : Card
{
    public AbilityAndTrapClass.EffectClass effectsData;   
}
