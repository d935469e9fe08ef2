/*
 * Ends the run as a surrender when the give-up button is clicked. It disables interactions, sets
 * the surrender image and text, then raises Loss, so the surrender content is in place before the
 * loss screen fades in.
 */
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;
using UnityEngine.Events;

public class ManagerDungeonGameGiveUp : ManagerBaseClass
{
    [SerializeField] private RepoDungeonGameGiveUp repoDungeonGameGiveUp;

    // MONOBEHAVIOUR EVENTS -----------------------------------------------------------------------
    protected override void PreInitialization()
    {
        base.PreInitialization();
        repoDungeonGameGiveUp.button.onClick.AddListener(() =>
        {
            EventManager.Invoke(Topic.DisableUiInteractions);
            EventManager.Invoke(GameoverTopics.SetSurrenderImage);
            EventManager.Invoke(GameoverTopics.Loss);
        });
    }
}
