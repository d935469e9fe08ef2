/*
 * Loads a configured scene when the button is clicked, but only if the deck-complete query returns
 * true; otherwise it raises the not-enough-quantity event. The click handler is attached in
 * PreInitialization. AddEvents and AddListeners register SimulateClick and bind it straight to
 * SwitchScene, so that path skips both the deck check and the FixDeck step. SwitchScene disables
 * the button and UI interactions and shows the black panel before the load starts.
 */
using UnityEngine;
using Package.EventManager;
using Package.CustomLibrary;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ManagerSwitchSceneModified : ManagerBaseClass
{
    [SerializeField] private RepoSwitchSceneButton repoSwitchSceneButton;
    [SerializeField] private SceneName whereToSwitch = default;
    [SerializeField] private LoadSceneMode sceneModeType;

    [SerializeField] private float minTotalTime = default;
    [SerializeField] private float extraWaitTime = default;

    protected override void PreInitialization()
    {
        repoSwitchSceneButton.button.onClick.AddListener
        (
            () =>
            {
                if (EventManager.Invoke<bool>(TotalCardQuantityTopics.DeckComplete))
                {
                    // Runs before SwitchScene, so the deck fix is done before the scene load
                    // begins.
                    GetComponent<FixDeck>().FixPlayerAbilities();
                    SwitchScene();
                }
                else
                {
                    EventManager.Invoke(NotEnoughQuantityTopics.Activation);
                }
            }
        );
    }

    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.AddEvent(SwitchSceneModifiedTopics.SimulateClick);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.AddListener(SwitchSceneModifiedTopics.SimulateClick, SwitchScene);
    }

    private void SwitchScene()
    {
        repoSwitchSceneButton.button.interactable = false;
        EventManager.Invoke(Topic.DisableUiInteractions);
        EventManager.Invoke(SwitchSceneSmoothTopics.BlackPanelSmoothSwitchScene, Visibility.On);
        UtilitiesGen.LoadScene(whereToSwitch, sceneModeType, minTotalTime, extraWaitTime);
    }
}
