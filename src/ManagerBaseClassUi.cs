/*
 * Links its canvas to the main camera on Awake. It switches its canvas group's raycast blocking on
 * and off in answer to the enable and disable UI interaction topics.
 */
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;

public class ManagerBaseClassUi : ManagerBaseClass
{
    [SerializeField] private RepoUi repoUi;

    protected override void Awake()
    {
        base.Awake();

        // Camera.main looks up the camera tagged MainCamera, so without one worldCamera ends up
        // null.
        repoUi.canvas.worldCamera = Camera.main;

        if (debugMode)
        {
            Debug.Log("Camera has been linked to canvas\n");
        }
    }


    protected override void AddListenersToExternalSceneEvents()
    {
        base.AddListenersToExternalSceneEvents();

        // With blocksRaycasts false the group's elements stop receiving pointer input; a missing
        // canvasGroup is skipped in both listeners.
        EventManager.AddListener(Topic.EnableUiInteractions, () =>
        {
            if (repoUi.canvasGroup != null)
            {
                repoUi.canvasGroup.blocksRaycasts = true;
            }
        });

        EventManager.AddListener(Topic.DisableUiInteractions, () =>
        {
            if (repoUi.canvasGroup != null)
            {
                repoUi.canvasGroup.blocksRaycasts = false;
            }
        });
    }


}
