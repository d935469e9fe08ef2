/*
 * Maps each base enemy to its swap forms through a serialized array. It answers the
 * GetSwapMonsterDungeonDataRequest function topic with the first swap form of the matching entry.
 * The topic is created in PreInitialization and its listener is bound in AddEvents, so the event
 * exists before the handler is attached to it.
 */
using UnityEngine;
using Package.EventManager;
using Package.EventManager.Implementation;
using System;

public class SwapMonsters_Database : ManagerBaseClass
{
    [Serializable]
    public class SwapClass
    {
        public PossibleEnemies baseForm;
        public MonsterDungeonData[] swapForms;
    }

    public SwapClass[] forms;
    protected override void PreInitialization()
    {
        base.PreInitialization();
        EventManager.AddEvent<MonsterDungeonData, PossibleEnemies>(SwapMonstersDatabase_Topics.GetSwapMonsterDungeonDataRequest, TopicType.Function);
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.AddListener<MonsterDungeonData, PossibleEnemies>
        (
            SwapMonstersDatabase_Topics.GetSwapMonsterDungeonDataRequest,
            (PossibleEnemies _possibleEnemy) =>
            {
                // Array.Find returns the first entry whose base form matches, or null when none
                // matches.
                SwapClass swapClass = Array.Find(forms, x=>x.baseForm == _possibleEnemy);

                return swapClass.swapForms[0];
            }
        );
    }

    protected override void AddListeners()
    {
        base.AddListeners();
    }

    protected override void Initialization()
    {
        base.Initialization();
    }
}
