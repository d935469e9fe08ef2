/*
 * In edit mode, each update sets every CardEffect's primaryStatInvolved to its own array index
 * cast to PrimaryStat and renames the element to match. The array order therefore decides the
 * stat; the entry at index 2 gets (PrimaryStat)2.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ManagerEditModeDungeonGameCardEffects : EditModeBaseClass
{
    [SerializeField] private ManagerDungeonGameCardEffects managerDungeonGameCardEffects;

    protected override void EditUpdate()
    {
        base.EditUpdate();
        for (int i = 0; i < managerDungeonGameCardEffects.cardEffects.Length; i++)
        {
            CardEffect _cardEffect = managerDungeonGameCardEffects.cardEffects[i];
            _cardEffect.primaryStatInvolved = (PrimaryStat)i;
            _cardEffect.SetElementName(_cardEffect.primaryStatInvolved);
        }

    }
}
