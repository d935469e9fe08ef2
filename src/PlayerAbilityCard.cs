/*
 * Card subclass adding ability instance data plus top and bottom effect lists.
 */
using UnityEngine;


public class PlayerAbilityCard : Card
{
    public AbilityCardInstanceData instanceData;
    public AbilityAndTrapClass.EffectClass effectsData;
}
