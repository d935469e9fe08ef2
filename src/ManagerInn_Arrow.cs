/*
 * Fades the inn arrow's canvas group in and out on two inn topics, and turns a click on the arrow
 * button into a request to fade out the innkeeper panel. The RepoInn_Arrow cached in
 * PreInitialization is used by both listeners and by the click handler.
 */
using Package.CustomLibrary;
using UnityEngine;
using UnityEngine.UI;
using EventManager = Package.EventManager;

public class ManagerInn_Arrow : ManagerBaseClass
{
    RepoInn_Arrow repo;

    #region DATA FLOW

    protected override void PreInitialization()
    {
        // GetComponent gives null when RepoInn_Arrow is absent, and the line below would then
        // throw.
        repo = GetComponent<RepoInn_Arrow>();
        // resetto i valori modificati dall inspector
        repo.arrowCanvasGroup.alpha = 0;
    }

    protected override void AddEvents()
    {
        base.AddEvents();
        //add Fade Methods
        EventManager.EventManager.AddEvent(InnTopics.FadeInArrowRequest);
        EventManager.EventManager.AddEvent(InnTopics.FadeOutArrow);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        // apertura dell arrow che avviene dopo il tutorial del buttone dell innkeeper
        EventManager.EventManager.AddListener(InnTopics.FadeInArrowRequest,
            () => { UtilitiesUI.ObjectActivation(repo.arrowCanvasGroup, 0.5f); });
        EventManager.EventManager.AddListener(InnTopics.FadeOutArrow, // chiusura dell arrow
            () => { UtilitiesUI.ObjectDeactivation(repo.arrowCanvasGroup, 0f); });
    }

    protected override void Initialization()
    {
        base.Initialization();
        repo.arrowButton.onClick.AddListener(() =>
        {
            // The coroutine returned by the topic is discarded, so the click handler does not wait
            // for the innkeeper panel to finish fading.
            EventManager.EventManager.Invoke<Coroutine>(InnTopics.FadeOutInnkeeperPanelRequest);
        });
    }
    #endregion
}
