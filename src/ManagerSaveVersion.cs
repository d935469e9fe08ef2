/*
 * Holds the current save version as an int and exposes it through the event manager: the
 * SetSaveVersion event stores a new value, and the GetSaveVersion function topic returns the
 * stored one.
 */
using Package.EventManager;
using UnityEngine;

public class ManagerSaveVersion : ManagerBaseClass
{
    [NotEditableOnInspector]
    public int saveVersion;

    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.AddEvent<int>(SaveVersionTopics.SetSaveVersion, TopicType.Event);
        EventManager.AddEvent<int>(SaveVersionTopics.GetSaveVersion, TopicType.Function);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.AddListener<int>(SaveVersionTopics.SetSaveVersion, delegate (int _version)
        {
            saveVersion = _version;
        });

        EventManager.AddListener<int>(SaveVersionTopics.GetSaveVersion, delegate { return saveVersion; });
    }
}
