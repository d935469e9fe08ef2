/*
 * Create-menu asset for ability cards: shared dissolve and fade-in sprites, plus entries that tie
 * an AbilityCardEnum value to its class type, prefab, off/on icons, influence zone and effect
 * logic.
 */
using UnityEngine;

[System.Serializable]
public class AbilityCardPrefab : ElementNameBaseClass
{
    public AbilityCardEnum abilityCardEnum;
    public ClassWarriorRogueMage typeClass;
    public GameObject prefabReference;
    public Sprite iconSpriteOff;
    public Sprite iconSpriteOn;
    public VariableInfluenceZoneEnum variableInfluenceZoneEnum;
    public LogicEffectClass logicEffectClass;
}


[CreateAssetMenu]
public class AbilityCardAssetsDatabase : ScriptableObject
{
    public Sprite dissolvePattern;
    public Sprite fadeInPattern;
    public AbilityCardPrefab[] abilityCardPrefab;
}
