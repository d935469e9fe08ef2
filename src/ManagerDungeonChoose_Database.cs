/*
 * Exposes the tutorial dialogues of a serialized asset through a function topic; the listener
 * returns the asset's array itself, not a copy.
 */
using UnityEngine;
using EventManager = Package.EventManager;

public class ManagerDungeonChoose_Database : ManagerBaseClass
{
    [SerializeField]
    private DungeonChooseDialguesScriptable scriptable;

    protected override void AddEvents()
    {
        EventManager.EventManager.AddEvent<LanguageClass[]>(DungeonChooseTopics.GetDatabaseRequest, TopicType.Function);
    }

    protected override void AddListeners()
    {
        EventManager.EventManager.AddListener<LanguageClass[]>(DungeonChooseTopics.GetDatabaseRequest, () => scriptable.tutorial.dialogues);
    }
}
