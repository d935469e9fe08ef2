/*
 * Create-menu asset holding a shared fade-in sprite and a reorderable array of entries that map an
 * EquipmentCardEnum value to its prefab.
 */
using UnityEngine;
using Package.CustomLibrary;


[System.Serializable]
public class EquipmentCardPrefab : ElementNameBaseClass
{
    public EquipmentCardEnum equipmentCardEnum;
    public GameObject prefabReference;
}

[CreateAssetMenu]
public class EquipmentCardAssetsDatabase : ScriptableObject
{
    public Sprite fadeInPattern;
    [Reorderable]
    public EquipmentCardPrefab[] equipmentCardPrefab;
}
