/*
 * Shows and hides the tutorial game panel by fading its global canvas group, either on topic
 * requests or from its escape button, and answers whether the panel is open. activeCoroutine is a
 * busy flag shared by all three fade paths, so a request during a fade is ignored. The open flag,
 * the busy flag and the showcase image's raycast target are updated together in a callback delayed
 * by the fade time passed to the fade.
 */
using UnityEngine;
using UnityEngine.UI;
using Package.CustomLibrary;
using Package.EventManager;
using EventManager = Package.EventManager;

//this script is under canvas of TutorialGamePanel

public class Manager_TutorialGame : ManagerBaseClass
{
    Coroutine activeCoroutine;
    Repo_TutorialGame repo;
    /// <summary>
    /// Set only inside the delayed callbacks, so during a fade it still holds the previous state.
    /// </summary>
    bool showcasePanelIsOpen;

    #region INITIALIZATION

    protected override void PreInitialization()
    {
        base.PreInitialization();
        repo = GetComponent<Repo_TutorialGame>();
        //preInitialization of escape button
        if (repo.globalCanvasGroup == null || repo.escapeButton == null)
        {
            Debug.LogError(GetType() + " has failed initialization, please check and fix it\n");
            // Returning here leaves the panel alpha as set in the inspector and the escape button
            // without a listener; the listeners in AddListeners do not check these fields.
            return;
        }

        //method to delete alpha from inspector
        UtilitiesUI.ObjectDeactivation(repo.globalCanvasGroup, 0, 0);
        //setup listener del button
        repo.escapeButton.onClick.AddListener(() =>
        {
            if (activeCoroutine != null) return;

            //playSound
            EventManager.EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.Cancel);
            //animation and change state
            activeCoroutine = UtilitiesUI.ObjectDeactivation(repo.globalCanvasGroup, 0,
                ConstantValues.FADEOUTTIME);
            // Uses the same FADEOUTTIME passed to the fade, so the busy flag stays set until then
            // and clicks during the fade are ignored.
            UtilitiesGen.CallMethod(ConstantValues.FADEOUTTIME, () =>
            {
                showcasePanelIsOpen = false;
                repo.showcaseImage.raycastTarget = true;
                activeCoroutine = null;
            });
        });
    }

    #endregion

    #region DATA FLOW

    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.EventManager.AddEvent(TutorialGame_Topics.FadeInTutorialGamePanel);
        EventManager.EventManager.AddEvent(TutorialGame_Topics.FadeOutTutorialGamePanel);
        //getTutorial panel is open
        EventManager.EventManager.AddEvent<bool>(TutorialGame_Topics.GetTutorialPanelIsOpenRequest,
            TopicType.Function);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.EventManager.AddListener(TutorialGame_Topics.FadeInTutorialGamePanel, () =>
        {
            if (activeCoroutine != null) return;
            EventManager.EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.Cancel);
            // The showcase image stops catching raycasts while the panel is shown; both close
            // paths turn it back on.
            repo.showcaseImage.raycastTarget = false;
            activeCoroutine = UtilitiesUI.ObjectActivation(repo.globalCanvasGroup, ConstantValues.FADEINTIME);
            UtilitiesGen.CallMethod(ConstantValues.FADEINTIME, () =>
            {
                showcasePanelIsOpen = true;
                activeCoroutine = null;
            });
        });
        EventManager.EventManager.AddListener(TutorialGame_Topics.FadeOutTutorialGamePanel, () =>
        {
            if (activeCoroutine != null) return;
            EventManager.EventManager.Invoke(SoundManagerTopics.PlayEffect, AudioClipName.Cancel);
            activeCoroutine = UtilitiesUI.ObjectDeactivation(repo.globalCanvasGroup, 0, ConstantValues.FADEOUTTIME);
            UtilitiesGen.CallMethod(ConstantValues.FADEOUTTIME, () =>
            {
                showcasePanelIsOpen = false;
                repo.showcaseImage.raycastTarget = true;
                activeCoroutine = null;
            });
        });

        EventManager.EventManager.AddListener<bool>(TutorialGame_Topics.GetTutorialPanelIsOpenRequest,
            () => showcasePanelIsOpen);
    }
    #endregion
}
