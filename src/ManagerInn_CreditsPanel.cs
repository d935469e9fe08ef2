/*
 * Fades the credits canvas group in or out on two topics and answers a function topic with whether
 * the panel is open. Both fades share activeCoroutine as a busy flag: a request arriving during a
 * fade is dropped, and UI interaction stays disabled until a timed callback 0.35 s later clears
 * the flag and records the new open state.
 */
using System;
using Package.CustomLibrary;
using UnityEngine;
using Object = UnityEngine.Object;
using EventManager = Package.EventManager;

//questo script si trova sotto Manager_Credits, istanziato da Manager_Start in InnScene

public class ManagerInn_CreditsPanel : ManagerBaseClass
{
    /// <summary>
    /// Non-null from the start of a fade until the 0.35 s callback runs, not just while the fade
    /// coroutine itself runs.
    /// </summary>
    Coroutine activeCoroutine;
    public CanvasGroup canvasGroup;
    bool creditsPanelIsOpen;

    #region DATA FLOW

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.EventManager.AddEvent(CreditsTopics.FadeInCreditsPanel);
        EventManager.EventManager.AddEvent(CreditsTopics.FadeOutCreditsPanel);
        //get credit panel is open reuqest
        EventManager.EventManager.AddEvent<bool>(CreditsTopics.GetCreditsPanelIsOpenRequest, TopicType.Function);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.EventManager.AddListener(CreditsTopics.FadeInCreditsPanel, () =>
        {
            if (activeCoroutine != null) return;

            EventManager.EventManager.Invoke(Topic.DisableUiInteractions);
            activeCoroutine = UtilitiesUI.ObjectActivation(canvasGroup, 0.3f);
            // The 0.35 delay is set a little above the 0.3 passed to the fade, so the open flag
            // and input change only after the fade.
            UtilitiesGen.CallMethod(0.35f, () =>
            {
                creditsPanelIsOpen = true;
                EventManager.EventManager.Invoke(Topic.EnableUiInteractions);
                activeCoroutine = null;
            });
        });
        EventManager.EventManager.AddListener(CreditsTopics.FadeOutCreditsPanel, () =>
        {
            if (activeCoroutine != null) return;

            EventManager.EventManager.Invoke(Topic.DisableUiInteractions);
            activeCoroutine = UtilitiesUI.ObjectDeactivation(canvasGroup, 0f, 0.3f);
            UtilitiesGen.CallMethod(0.35f, () =>
            {
                creditsPanelIsOpen = false;
                EventManager.EventManager.Invoke(Topic.EnableUiInteractions);
                activeCoroutine = null;
            });
        });

        // During a fade this still reports the state left by the previous fade.
        EventManager.EventManager.AddListener<bool>(
            CreditsTopics.GetCreditsPanelIsOpenRequest, () => creditsPanelIsOpen);
    }

    #endregion
}
