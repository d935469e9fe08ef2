/*
 * Registers a function topic that fades out the dungeon choose UI canvas and the background canvas
 * together, and hands a Coroutine back to whoever invokes it so the caller can yield on it.
 */
using UnityEngine;
using CustomLibrary = Package.CustomLibrary;
using EventManager = Package.EventManager;

public class ManagerDungeonChooseUi : ManagerBaseClassUi
{
    #region [FIELDS]

    public CanvasGroup backgroundCanvas;

    private RepoUi repo;

    #endregion


    #region [METHODS]

    protected override void PreInitialization()
    {
        repo = GetComponent<RepoUi>();
    }

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.EventManager.AddEvent<Coroutine>(DungeonChooseTopics.FadeOutCanvasRequest, TopicType.Function);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.EventManager.AddListener<Coroutine>(DungeonChooseTopics.FadeOutCanvasRequest, () => 
        {
            // Both fades get the same arguments, but only the background fade's Coroutine is
            // returned, so a caller waits on that one and the result of this first call is
            // dropped.
            CustomLibrary.UtilitiesUI.ObjectDeactivation(repo.canvasGroup, 0f, 1.5f);
            return CustomLibrary.UtilitiesUI.ObjectDeactivation(backgroundCanvas, 0f, 1.5f);
        });    
    }

    #endregion
}
