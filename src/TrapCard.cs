/*
 * Card subclass adding enemy instance data plus top and bottom effect lists for a trap.
 */
using UnityEngine;

public class TrapCard : Card
{
    public PossibleEnemiesInstanceData instanceData;
    public AbilityAndTrapClass.EffectClass effectsData;
}
