/*
 * Serves the LootWindowVisibility function topic, which shows or hides the loot window's canvas
 * group. It returns the resulting coroutine so callers such as the level-exit flow can wait on it.
 * Any Visibility other than On or Off returns null, and a coroutine yielding that null waits only
 * one frame.
 */
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;

public class ManagerDungeonGameLootShower : ManagerBaseClass
{
    [SerializeField] private RepoDungeonGameLootShower repoDungeonGameLootShower;

    // Initialization
    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.AddEvent<Coroutine, Visibility>(LootShowerTopics.LootWindowVisibility, TopicType.Function);
    }
    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.AddListener<Coroutine, Visibility>(LootShowerTopics.LootWindowVisibility, (Visibility _visibilityState) =>
        {
            if (_visibilityState == Visibility.On) return repoDungeonGameLootShower.canvasGroup
                .ObjectEnhancedActivation(1.0f, 0.0f);
            else if (_visibilityState == Visibility.Off) return repoDungeonGameLootShower.canvasGroup
                .ObjectEnhancedDeactivation(1.0f, 0.0f, 0.0f);

            return null;
        });
    }
}
