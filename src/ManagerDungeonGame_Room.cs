/*
 * Shows the current room number and the dungeon's total length. The repo is fetched with
 * GetComponent, so it must sit on the same GameObject. Each Increase topic adds one to the counter
 * and rewrites the text. WriteDungeonLength shows the node count of the current dungeon instance.
 */
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine.UI;

public class ManagerDungeonGame_Room : ManagerBaseClass
{
    #region Repo

    RepoDungeonGame_Room repo;    
    /// <summary>
    /// Starts at 1 to match the "1" written at Initialization.
    /// </summary>
    int count = 1;

    #endregion
    #region Initialization
    protected override void PreInitialization()
    {
        base.PreInitialization();
        repo = GetComponent<RepoDungeonGame_Room>();
    }
    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.AddEvent(RoomTopics.Increase , true);
        EventManager.AddEvent(RoomTopics.WriteDungeonLength , true);


    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener(RoomTopics.Increase, () =>
        {
            count += 1;
            repo.currentRoom.text = count.ToString();
        });

        EventManager.AddListener(RoomTopics.WriteDungeonLength, () =>
        {
            repo.dungeonLength.text = EventManager.Invoke<DungeonGameData>(Topic.DungeonGameDataReferenceRequest).DungeonInstanceData.nodes.Count.ToString();
        });


    }


    protected override void Initialization()
    {
        base.Initialization();
        repo.currentRoom.text = "1";
    }

    #endregion
}
