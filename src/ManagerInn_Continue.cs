/*
 * Shows and hides the continue button on request and handles its click. The panel starts
 * deactivated, and the fade-in and fade-out topics switch it with zero timing arguments. A click
 * starts the ferryman tutorial's final cutscene and marks that tutorial complete in the inn data.
 * It then passes a 1 second value to CallMethod along with the save-data push.
 */
using UnityEngine.UI;
using Package.EventManager;
using Package.CustomLibrary;

public class ManagerInn_Continue : ManagerBaseClass
{
    #region Public Variables

    public RepoInn_Continue repo;

    #endregion

    #region Private Variables

    #endregion

    #region ManagerBaseClass Implementation

    protected override void PreInitialization()
    {
        UtilitiesUI.ObjectDeactivation(repo.canvasGroup, 0f, 0f);
    }

    protected override void AddEvents()
    {
        EventManager.AddEvent(InnTopics.FadeInContinueButtonRequest);
        EventManager.AddEvent(InnTopics.FadeOutContinueButtonRequest);
    }

    protected override void AddListeners()
    {
        EventManager.AddListener(InnTopics.FadeInContinueButtonRequest, new EventManager.CustomDelegate(() => UtilitiesUI.ObjectActivation(repo.canvasGroup, 0f)));

        EventManager.AddListener(InnTopics.FadeOutContinueButtonRequest, new EventManager.CustomDelegate(() => UtilitiesUI.ObjectDeactivation(repo.canvasGroup, 0f, 0f)));

        repo.button.onClick.AddListener(() => 
        {
            EventManager.Invoke(InnTopics.StartFinalCutsceneFerrymanTutorial);
            // The completion flag is set before the push is handed to CallMethod, so the pushed
            // data carries it.
            EventManager.Invoke<InnData>(Topic.InnDataReferenceRequest).TutorialFerrymanIsCompleted = true;
            UtilitiesGen.CallMethod(1f, () => EventManager.Invoke(GameSparksPersistentTopics.PushAllSaveData));
            
        });
    }
    
    #endregion
}
