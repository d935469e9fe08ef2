/*
 * Runs the panel shown at a level exit. Its Visibility function fades the canvas group and scales
 * the panel in or out, and returns the scaling coroutine. The go-ahead button requests a new enemy
 * level, increases the room count and pushes save data. The exit button records the player's
 * dungeon progress, consolidates experience, and opens the loot window behind a black-panel
 * transition before starting the loot phase.
 */
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ManagerDungeonGameLevelExit : ManagerBaseClass
{
    [SerializeField] private RepoDungeonGameLevelExit repoDungeonGameLevelExit;

    // MONOBEHAVIOUR EVENTS -----------------------------------------------------------------------
    // Initialization
    protected override void PreInitialization()
    {
        base.PreInitialization();
        // All four events are raised back to back, and none of them is waited on.
        repoDungeonGameLevelExit.goAheadHitbox.onClick.AddListener(() => 
        { 
            EventManager.Invoke(Topic.DisableUiInteractions);
            EventManager.Invoke(AdventureTopics.NewEnemyLevelRequest);
            EventManager.Invoke(RoomTopics.Increase);
            EventManager.Invoke(GameSparksPersistentTopics.PushAllSaveData);
        });

        repoDungeonGameLevelExit.exitButton.onClick.AddListener(() =>
        {
            EventManager.Invoke(Topic.DisableUiInteractions);
            DungeonGameData _dungeonGameData = EventManager.Invoke<DungeonGameData>(Topic.DungeonGameDataReferenceRequest);
            // A secret dungeon's statistic is indexed past the common dungeons, as in ManagerDungeonChoose_Travel.
            int numberOfCommonDungeons = EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest).Length;
            int dungeonIndex = (int)_dungeonGameData.DungeonInstanceData.currentDungeon;
            // Example: with 5 common dungeons, index 6 reads secret statistic 1. Index 3 skips the
            // secret lookup and reads common statistic 3.
            SecretDungeonStatistic _secretDungeonStatistic = dungeonIndex < numberOfCommonDungeons ? null : EventManager.Invoke<SecretDungeonStatistic, int>(Topic.GetSecretDungeonStatisticRequest, dungeonIndex - numberOfCommonDungeons);
            DungeonStatistic _dungeonStatistic = _secretDungeonStatistic != null ? null : EventManager.Invoke<DungeonStatistic, int>(Topic.GetDungeonStatisticRequest, dungeonIndex);
            // Progress is the player's column plus one, divided by the node count, as a whole
            // percent truncated toward zero. For column 2 of 8 nodes, (3 / 8) * 100 = 37.5, which
            // is stored as 37.
            int playerNodeProgression = (int)((((float)_dungeonGameData.DungeonInstanceData.playerColumnPosition + 1) / _dungeonGameData.DungeonInstanceData.nodes.Count) * 100.0f);
            
            // If we went past what we already reached, update the dungeon data
            if (_dungeonStatistic != null && _dungeonStatistic.CompletionPercent < playerNodeProgression)
            {
                _dungeonStatistic.CompletionPercent = playerNodeProgression;
            }
            else if (_secretDungeonStatistic != null && _secretDungeonStatistic.CompletionPercent < playerNodeProgression)
            {
                _secretDungeonStatistic.CompletionPercent = playerNodeProgression;
            }

            StartCoroutine(OpeningLootPanel());
        });
    }

    // Initialization
    protected override void AddEvents()
    {
        base.AddEvents();
        // As a function topic it hands a Coroutine back to the invoker, who can yield on it.
        EventManager.AddEvent<Coroutine, Visibility>(LevelExitTopics.Visibility, TopicType.Function);
    }
    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.AddListener<Coroutine, Visibility>(LevelExitTopics.Visibility, (Visibility _visibilityState) =>
        {
            if (_visibilityState == Visibility.On)
            {
                repoDungeonGameLevelExit.canvasGroup
                .ObjectEnhancedActivation(1.0f, ConstantValues.FADEINTIME);

                // Only the scaling coroutine is returned, so a caller waits on the scale while the
                // fade runs alongside it.
                return repoDungeonGameLevelExit.panel
                .ObjectEnhancedScalingIn(1.0f, ConstantValues.SCALEINTIME);
            }
            else
            {
                repoDungeonGameLevelExit.canvasGroup
                .ObjectEnhancedDeactivation(1.0f, 0.0f, ConstantValues.FADEOUTTIME);

                return repoDungeonGameLevelExit.panel
                .ObjectEnhancedScalingOut(1.0f, 0.0f, ConstantValues.SCALEOUTTIME);
            }
        });
    }

    /// <summary>
    /// Yields until the coroutine returned by the ConsolidateExp topic has finished.
    /// </summary>
    private IEnumerator ShowProgressExp()
    {
        yield return EventManager.Invoke<Coroutine>(PlayerExperienceTopics.ConsolidateExp);
    }

    private IEnumerator OpeningLootPanel()
    {
        yield return EventManager.Invoke<Coroutine>(PlayerExperienceTopics.ConsolidateExp);
        yield return new WaitForSeconds(1.0f);
        // The loot window is switched on while the black panel covers the screen. The loot-window
        // call is not awaited, but the black panel's removal is.
        yield return EventManager.Invoke<Coroutine, Visibility>(SwitchSceneSmoothTopics.BlackPanelGenericCanvasManipulation, Visibility.On);
        EventManager.Invoke<Coroutine, Visibility>(LootShowerTopics.LootWindowVisibility, Visibility.On);
        yield return EventManager.Invoke<Coroutine, Visibility>(SwitchSceneSmoothTopics.BlackPanelGenericCanvasManipulation, Visibility.Off);

        // The loot phase starts only after the black panel has faded out.
        EventManager.Invoke(AdventureTopics.InitializeLootPhase);
    }
}
