/*
 * Registers the topics for enabling and disabling UI interactions; this class attaches no
 * listeners itself.
 */
using Package.EventManager;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UniversalEventsCreator : ManagerBaseClass
{
    protected override void PreInitialization()
    {
        EventManager.AddEvent(Topic.EnableUiInteractions);
        EventManager.AddEvent(Topic.DisableUiInteractions);
    }
}
