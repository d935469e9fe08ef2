/*
 * Runs once at start-up and detects a newly unlocked dungeon by comparing a stored unlock count
 * with the current statistics. Every path, dungeon and obstacle receives its initialize topic with
 * the result. When the counts differ, a coroutine plays the unlock sequence step by step with UI
 * interactions disabled, then stores the new count so the sequence is not replayed.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using EventManager = Package.EventManager;

public class ManagerDungeonChoose_DungeonUnlock : ManagerBaseClass
{
    #region [METHODS]

    protected void Start()
    {
        DungeonChooseData dungeonChooseData = EventManager.EventManager.Invoke<DungeonChooseData>(Topic.DungeonChooseDataReferenceRequest);
        DungeonStatistic[] dungeonStatistics = EventManager.EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest);

        int youHaveUnlockedDungeons = dungeonStatistics.Count((dungeon) => dungeon.Unlocked);

        // If it's a new unlocked dungeon, launch visuals events.
        if (!dungeonChooseData.NumberOfUnlockedDungeons.Equals(youHaveUnlockedDungeons))
        {
            EventManager.EventManager.Invoke(DungeonChooseTopics.InitializePathImage, true);
            EventManager.EventManager.Invoke(DungeonChooseTopics.InitializeDungeonImage, true);
            EventManager.EventManager.Invoke(DungeonChooseTopics.InitializeObstacleImage, true);

            StartCoroutine(UnlockPathAndColorNextDungeonCO(youHaveUnlockedDungeons - 1));
        }
        else
        {
            EventManager.EventManager.Invoke(DungeonChooseTopics.InitializePathImage, false);
            EventManager.EventManager.Invoke(DungeonChooseTopics.InitializeDungeonImage, false);
            EventManager.EventManager.Invoke(DungeonChooseTopics.InitializeObstacleImage, false);
        }
    }

    /// <summary>
    /// Steps for index 2: fade out obstacle 1, wait, fill the path to 2, play dungeon 2's
    /// activation, then fade in obstacle 2. Each yield waits for the Coroutine that the topic
    /// returns.
    /// </summary>
    private IEnumerator UnlockPathAndColorNextDungeonCO(int _indexOfUnlockedDungeon)
    {
        // Clear ui interactions.
        EventManager.EventManager.Invoke(Topic.DisableUiInteractions);

        // Wait for few seconds to give view of the current active dungeon explored.
        yield return new WaitForSecondsRealtime(0.6f);

        // Ui visual changements when the player go to next un-explored dungeon.
        yield return EventManager.EventManager.Invoke<Coroutine, DungeonName>(DungeonChooseTopics.FadeOutObstacleRequest, (DungeonName)(_indexOfUnlockedDungeon - 1));
        yield return new WaitForSecondsRealtime(0.6f);

        yield return EventManager.EventManager.Invoke<Coroutine, DungeonName>(DungeonChooseTopics.FillPathRequest, (DungeonName)_indexOfUnlockedDungeon);
        yield return EventManager.EventManager.Invoke<Coroutine, DungeonName>(DungeonChooseTopics.PlayActivationDungeonRequest, (DungeonName)_indexOfUnlockedDungeon);

        yield return EventManager.EventManager.Invoke<Coroutine, DungeonName>(DungeonChooseTopics.FadeInObstacleRequest, (DungeonName)_indexOfUnlockedDungeon);

        // Refresh youHaveUnlockedDungeons.
        DungeonChooseData dungeonChooseData = EventManager.EventManager.Invoke<DungeonChooseData>(Topic.DungeonChooseDataReferenceRequest);
        DungeonStatistic[] dungeonStatistics = EventManager.EventManager.Invoke<DungeonStatistic[]>(Topic.GetAllDungeonsStatisticRequest);

        // Re-reading the statistics and storing the count here makes the next Start take the else
        // branch; UI interactions are restored only after this write.
        dungeonChooseData.NumberOfUnlockedDungeons = dungeonStatistics.Count((dungeon) => dungeon.Unlocked);

        // Restore ui interactions.
        EventManager.EventManager.Invoke(Topic.EnableUiInteractions);
    }

    #endregion
}
