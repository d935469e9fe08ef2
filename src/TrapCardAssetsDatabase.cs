/*
 * Create-menu asset with a shared dissolve sprite and a reorderable array of trap entries. Each
 * entry holds an enum value, a prefab, life, defense, experience given and effect logic.
 */
using UnityEngine;
using Package.CustomLibrary;

[System.Serializable]
public class TrapCardPrefab : ElementNameBaseClass
{
    public TrapCardEnum trapCardEnum;
    public GameObject prefabReference;
    public int life;
    public int defense;
    public int expGiven;
    public LogicEffectClass logicEffectClass;
}


[CreateAssetMenu]
public class TrapCardAssetsDatabase : ScriptableObject
{
    public Sprite dissolvePattern;
    [Reorderable]
    public TrapCardPrefab[] trapCardPrefab;
}
