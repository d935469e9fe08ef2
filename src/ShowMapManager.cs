/*
 * Listens on the RoomNumberChanged topic and writes its integer payload into the room level text.
 * It also turns clicks on the show hitbox into ShowMapRequest. The resume overlay listens to that
 * request to appear and bind its own click to hiding the map. The click handler is attached in the
 * external-scene hook, not in AddListeners.
 */
using DG.Tweening;
using EventManager = Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;
using UnityEngine.UI;

public class ShowMapManager : ManagerBaseClass
{
    #region Repo
    [SerializeField] private ShowMapRepo showMapRepo;
    #endregion

    #region Generic Methods

    protected override void AddEvents()
    {
        base.AddEvents();
        
        EventManager.EventManager.AddEvent<int>(DungeonGameTopics.RoomNumberChanged, TopicType.Event, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        
        EventManager.EventManager.AddListener<int>(DungeonGameTopics.RoomNumberChanged, (int _room) =>
        {
            showMapRepo.roomLevelText.text = _room.ToString();
        });
        
        
    }

    // Add all the listeners to Event coming from External Scenes
    protected override void AddListenersToExternalSceneEvents()
    {
        base.AddListenersToExternalSceneEvents();
        
        showMapRepo.showHitbox.onClick.AddListener(() =>
        {
            EventManager.EventManager.Invoke(DungeonGameTopics.ShowMapRequest);
        });
    }
    
    #endregion
    

}
