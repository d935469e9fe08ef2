/*
 * Create-menu asset with a shared dissolve sprite and a reorderable array of monster entries. Each
 * entry holds an enum value, a prefab, life, defense, experience given and its ability entries.
 */
using System.Collections.Generic;
using UnityEngine;
using Package.CustomLibrary;


[System.Serializable]
public class MonsterCardPrefab : ElementNameBaseClass
{
    public MonsterCardEnum monsterCardEnum;
    public GameObject prefabReference;
    public int life;
    public int defense;
    public int expGiven;
    /// <summary>
    /// Serializable class entries, so Unity stores copies inline here rather than references to the
    /// ability database entries.
    /// </summary>
    public List<MonsterAbilityCardPrefab> abilities;
}

[CreateAssetMenu]
public class MonsterCardAssetsDatabase : ScriptableObject
{
    public Sprite dissolvePattern;
    
    [Reorderable]
    public MonsterCardPrefab[] monsterCardPrefab;
}
