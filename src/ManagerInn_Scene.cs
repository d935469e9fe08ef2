/*
 * Exposes fading the inn canvas group in and out as function topics that return the running
 * coroutine, so callers can yield on the fade. The repo is a public field, not fetched here, and
 * must be assigned before either topic is invoked.
 */
using DG.Tweening;
using Package.CustomLibrary;
using UnityEngine;
using UnityEngine.UI;
using EventManager = Package.EventManager;

public class ManagerInn_Scene : ManagerBaseClass
{
    public RepoInn_Scene repo;

    #region DATA FLOW

    protected override void AddEvents()
    {
        EventManager.EventManager.AddEvent<Coroutine>(InnTopics.FadeInInnSceneRequest, TopicType.Function);
        EventManager.EventManager.AddEvent<Coroutine>(InnTopics.FadeOutInnSceneRequest, TopicType.Function);
    }

    protected override void AddListeners()
    {
        EventManager.EventManager.AddListener<Coroutine>(
            InnTopics.FadeInInnSceneRequest, () => UtilitiesUI.ObjectActivation(repo.innCanvasGroup, 0.5f));
        EventManager.EventManager.AddListener<Coroutine>(
            InnTopics.FadeOutInnSceneRequest, () => UtilitiesUI.ObjectDeactivation(repo.innCanvasGroup, 0, 0.5f));
    }

    #endregion
}
