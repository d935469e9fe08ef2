/*
 * Shows a locked-dungeon message by fading its canvas group in on a topic request, and ignores
 * further requests while a fade is still running.
 */
using System.Collections;
using UnityEngine;
using CustomLibrary = Package.CustomLibrary;
using EventManager = Package.EventManager;

public class ManagerDungeonChoose_LockedDungeonFeedback : ManagerBaseClass
{
    #region [FIELDS]

    private RepoDungeonChoose_LockedDungeonFeedback repo;
    private Coroutine activeCoroutine;

    #endregion


    #region [METHODS]

    protected override void PreInitialization()
    {
        repo = GetComponent<RepoDungeonChoose_LockedDungeonFeedback>();

        // Initialization of canvas alpha to 0.
        CustomLibrary.UtilitiesUI.ObjectDeactivation(repo.canvasGroup, 0f, 0f);
    }

    protected override void AddEvents()
    {
        EventManager.EventManager.AddEvent(DungeonChooseTopics.FadeInLockedDungeonMessageRequest);
    }

    protected override void AddListeners()
    {
        EventManager.EventManager.AddListener(DungeonChooseTopics.FadeInLockedDungeonMessageRequest, TextActivation);
    }

    private void TextActivation()
    {
        // If already in running CO, block activation.
        if (activeCoroutine != null)
        {
            return;
        }

        activeCoroutine = StartCoroutine(TextActivationCO());
    }

    private IEnumerator TextActivationCO()  // CO to fade text alpha.
    {
        // Fade In.
        yield return CustomLibrary.UtilitiesUI.ObjectActivation(repo.canvasGroup, 0.5f, 4f, 0.5f);

        activeCoroutine = null;
    }

    #endregion
}
