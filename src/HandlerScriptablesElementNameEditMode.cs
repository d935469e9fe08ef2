/*
 * Each time EditUpdate runs, sets the element names of dungeon and player card scriptables from
 * their identifying fields. Dungeons are named from dungeonName, and each card entry from its own
 * card enum: equipment, monsters, monster abilities, traps, player abilities and talents. A null
 * database is skipped, so a dungeon that lacks one database still has its other databases renamed.
 */
using System;
using Package.CustomLibrary;
using UnityEngine;
using Random = UnityEngine.Random;

#region Configs
[ExecuteInEditMode]
public class HandlerScriptablesElementNameEditMode : EditModeBaseClass
{
    #region SerializeField
    [SerializeField] private PrefabAssets prefabAssets;

    #endregion


    protected override void EditUpdate()
    {
        FixingDungeonScriptableElementNames();
        FixingPlayerScriptableElementNames();
    }
    private void FixingDungeonScriptableElementNames()
    {
        foreach (DungeonScriptableElement dungeon in prefabAssets.dungeonScriptableElement)
        {
            // The dungeon itself is renamed even when all four of its databases are null.
            dungeon.SetElementName(dungeon.dungeonName);
            
            if (dungeon.equipmentCardAssetsDatabase != null)
            {
                foreach (var item in dungeon.equipmentCardAssetsDatabase.equipmentCardPrefab)
                {
                    item.SetElementName(item.equipmentCardEnum);
                }
            }
            if (dungeon.monsterCardAssetsDatabase != null)
            {
                foreach (var item in dungeon.monsterCardAssetsDatabase.monsterCardPrefab)
                {
                    item.SetElementName(item.monsterCardEnum);
                }
            }
            if (dungeon.monsterAbilityCardAssetsDatabase != null)
            {
                foreach (var item in dungeon.monsterAbilityCardAssetsDatabase.monsterAbilityCardPrefab)
                {
                    item.SetElementName(item.monsterAbilityCardEnum);
                }
            }
            if (dungeon.trapCardAssetsDatabase != null)
            {
                foreach (var item in dungeon.trapCardAssetsDatabase.trapCardPrefab)
                {
                    item.SetElementName(item.trapCardEnum);
                }
            }
        }
    }

    /// <summary>
    /// Requires prefabAssets.playerScriptables to be assigned; only its two databases may be null.
    /// </summary>
    private void FixingPlayerScriptableElementNames()
    {
        if (prefabAssets.playerScriptables.abilityCardAssetsDatabase != null)
        {
            foreach (var item in prefabAssets.playerScriptables.abilityCardAssetsDatabase.abilityCardPrefab)
            {
                item.SetElementName(item.abilityCardEnum);
            }
        }
        if (prefabAssets.playerScriptables.talentCardAssetsDatabase != null)
        {
            foreach (var item in prefabAssets.playerScriptables.talentCardAssetsDatabase.talentCardPrefab)
            {
                item.SetElementName(item.talentCardEnum);
            }
        }
    }
}
#endregion
