/*
 * During pre-initialization, this class asks the event system for the current dungeon instance
 * data. It then spawns that dungeon's environment prefab as a child of this object.
 */
using UnityEngine;
using static Topic;
using Package.EventManager;
public class ManagerDungeonGameEnvironment : ManagerBaseClass
{
    [SerializeField]
    RepoDungeonGameEnvironment repoDungeonGameEnvironment;
    protected override void PreInitialization()
    {
        base.PreInitialization();
        DungeonInstanceData _playerInstanceData = EventManager.Invoke<DungeonInstanceData>(Topic.DungeonInstanceDataRequest);
        // With no data it logs an error and returns, so no environment is spawned.
        if (_playerInstanceData == null)
        {
            Debug.LogError("Dungeon Instance Data requested to Player data manager gives a null reference\n");
            return;
        }
        DungeonName _dungeon = _playerInstanceData.currentDungeon;
        // The enum is cast to an int index, so the order of dungeonsEnvironment must match
        // DungeonName; an index past the end throws.
        Instantiate(repoDungeonGameEnvironment.dungeonsEnvironment[(int)_dungeon], gameObject.transform);
    }
}
