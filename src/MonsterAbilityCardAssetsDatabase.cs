/*
 * Create-menu asset holding shared fade-in and dissolve sprites and a reorderable array of entries
 * that link a MonsterAbilityCardEnum value to its prefab and effect logic.
 */
using UnityEngine;
using Package.CustomLibrary;


[System.Serializable]
public class MonsterAbilityCardPrefab : ElementNameBaseClass
{
    public MonsterAbilityCardEnum monsterAbilityCardEnum;
    public GameObject prefabReference;
    public LogicEffectClass logicEffectClass;
}

[CreateAssetMenu]
public class MonsterAbilityCardAssetsDatabase : ScriptableObject
{
    public Sprite fadeInPattern;
    public Sprite dissolvePattern;
    
    [Reorderable]
    public MonsterAbilityCardPrefab[] monsterAbilityCardPrefab;
}
