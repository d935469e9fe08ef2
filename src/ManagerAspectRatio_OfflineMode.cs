/*
 * Fades an offline-mode notice in or out through two event topics. PreInitialization hides it at
 * once with a zero-length fade. AddEvents registers ShowOfflineFeedback and HideOfflineFeedback,
 * and AddListeners attaches handlers that fade the canvasGroup in with FADEINTIME or out with
 * FADEOUTTIME.
 */
using UnityEngine;
using Package.EventManager;
using Package.CustomLibrary;
using Package.EventManager.Implementation;

public class ManagerAspectRatio_OfflineMode : ManagerBaseClass
{
    public CanvasGroup canvasGroup;

    protected override void PreInitialization ()
    {
        base.PreInitialization ();
        UtilitiesUI.ObjectDeactivation (canvasGroup, 0, 0);
    }

    protected override void AddEvents ()
    {
        base.AddEvents ();
        EventManager.AddEvent (OfflineModeTopics.ShowOfflineFeedback, false);
        EventManager.AddEvent (OfflineModeTopics.HideOfflineFeedback, false);
    }

    protected override void AddListeners ()
    {
        base.AddListeners ();
        EventManager.AddListener (OfflineModeTopics.ShowOfflineFeedback, delegate
        {
            // A missing canvasGroup is only logged, and the fade is skipped instead of throwing.
            if (canvasGroup == null)
            {
                Debug.LogError ("Public variabile is null, please check it." + "\n");
                return;
            }

            UtilitiesUI.ObjectActivation (canvasGroup, ConstantValues.FADEINTIME);
        });

        EventManager.AddListener (OfflineModeTopics.HideOfflineFeedback, delegate
        {
            if (canvasGroup == null)
            {
                Debug.LogError ("Public variabile is null, please check it." + "\n");
                return;
            }

            UtilitiesUI.ObjectDeactivation (canvasGroup, 0, ConstantValues.FADEOUTTIME);
        });
    }
}
