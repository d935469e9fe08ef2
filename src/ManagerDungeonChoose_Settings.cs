/*
 * Makes this component available through the GetDungeonChooseSettingsRequest function topic, so
 * other code can read timeFillAmountPath, which is set in the inspector between 0.5 and 3.
 */
using Package.EventManager;
using UnityEngine;

public class ManagerDungeonChoose_Settings : ManagerBaseClass
{
    [Range(0.5f, 3f)] public float timeFillAmountPath = 2;

    protected override void AddEvents()
    {
        EventManager.AddEvent<ManagerDungeonChoose_Settings>(DungeonChooseTopics.GetDungeonChooseSettingsRequest, TopicType.Function, false);
    }

    protected override void AddListeners()
    {
        EventManager.AddListener<ManagerDungeonChoose_Settings>(DungeonChooseTopics.GetDungeonChooseSettingsRequest, () => { return this; });
    }
}
