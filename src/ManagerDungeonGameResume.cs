/*
 * Shows an overlay canvas group while the map, the chests scroll or the options scroll is open,
 * and makes a click on the overlay close whatever is open. Each open topic first clears the resume
 * button's click listeners, then adds the matching close calls, then shows the overlay at once
 * (time and delay 0). Each close topic hides the overlay again. The scroll topic names are the
 * ParchmentType name followed by the ScrollTopics Open or Close suffix, the same names
 * ManagerDungeonGameScroll registers for itself.
 */
using System;
using System.Linq;
using DG.Tweening;
using EventManager = Package.EventManager;
using Package.CustomLibrary;
using UnityEngine;
using UnityEngine.UI;
using Package.EventManager.Implementation;
using Random = UnityEngine.Random;

public class ManagerDungeonGameResume : ManagerBaseClass
{
    #region Repo
    [SerializeField] private RepoDungeonGameResume repoDungeonGameResume;
    #endregion

    #region Generic Methods
    // Add all the listeners to Event coming from External Scenes
    protected override void AddListenersToExternalSceneEvents()
    {
        base.AddListenersToExternalSceneEvents();
        
        EventManager.EventManager.AddListener(DungeonGameTopics.ShowMapRequest, () =>
        {
            // Clearing first replaces the handlers left by an earlier open, so a click never fires
            // stale or duplicate close topics.
            repoDungeonGameResume.resumeHitbox.onClick.RemoveAllListeners();
            
            repoDungeonGameResume.resumeHitbox.onClick.AddListener(() =>
            {
                EventManager.EventManager.Invoke(DungeonGameTopics.HidMapRequest);
            });
            UtilitiesUI.ObjectActivation(repoDungeonGameResume.canvasGroup, time: 0f, delay: 0f);
            
        });

        EventManager.EventManager.AddListener(ParchmentType.Chests.ToString() + ScrollTopics.Open, () =>
        {
            repoDungeonGameResume.resumeHitbox.onClick.RemoveAllListeners();
            
            repoDungeonGameResume.resumeHitbox.onClick.AddListener(() =>
            {
                EventManager.EventManager.Invoke(ParchmentType.Chests.ToString() + ScrollTopics.Close);
            });
            
            // Both scroll close topics are raised on one click. CloseScroll in the scroll manager
            // returns early for a scroll that is already closed, so the extra call does nothing.
            repoDungeonGameResume.resumeHitbox.onClick.AddListener(() =>
            {
                EventManager.EventManager.Invoke(ParchmentType.Options.ToString() + ScrollTopics.Close);
            });
            UtilitiesUI.ObjectActivation(repoDungeonGameResume.canvasGroup, time: 0f, delay: 0f);
            
        });

        EventManager.EventManager.AddListener(ParchmentType.Options.ToString() + ScrollTopics.Open, () =>
        {
            repoDungeonGameResume.resumeHitbox.onClick.RemoveAllListeners();
            
            repoDungeonGameResume.resumeHitbox.onClick.AddListener(() =>
            {
                EventManager.EventManager.Invoke(ParchmentType.Chests.ToString() + ScrollTopics.Close);
            });
            
            repoDungeonGameResume.resumeHitbox.onClick.AddListener(() =>
            {
                EventManager.EventManager.Invoke(ParchmentType.Options.ToString() + ScrollTopics.Close);
            });
            UtilitiesUI.ObjectActivation(repoDungeonGameResume.canvasGroup, time: 0f, delay: 0f);
            
        });

        // Hiding is bound to every close topic, so the overlay goes away whichever caller closes
        // the panel, not only a click on the overlay.
        EventManager.EventManager.AddListener(DungeonGameTopics.HidMapRequest, () =>
        {
            UtilitiesUI.ObjectDeactivation(repoDungeonGameResume.canvasGroup, time: 0f, delay: 0f);
            
        });
        
        EventManager.EventManager.AddListener(ParchmentType.Chests.ToString() + ScrollTopics.Close, () =>
        {
            UtilitiesUI.ObjectDeactivation(repoDungeonGameResume.canvasGroup, time: 0f, delay: 0f);
        });
        
        EventManager.EventManager.AddListener(ParchmentType.Options.ToString() + ScrollTopics.Close, () =>
        {
            UtilitiesUI.ObjectDeactivation(repoDungeonGameResume.canvasGroup, time: 0f, delay: 0f);
        });
        
    }
    #endregion
    
    #region SpecificMethods

    #endregion
}
