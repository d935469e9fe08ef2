/*
 * Create-menu asset holding a shared fade-in sprite and a reorderable array of entries that map a
 * TalentCardEnum value to its prefab.
 */
using UnityEngine;
using Package.CustomLibrary;


[System.Serializable]
public class TalentCardPrefab : ElementNameBaseClass
{
    public TalentCardEnum talentCardEnum;
    public GameObject prefabReference;
}

[CreateAssetMenu]
public class TalentCardAssetsDatabase : ScriptableObject
{
    public Sprite fadeInPattern;
    [Reorderable]
    public TalentCardPrefab[] talentCardPrefab;
}
