/*
 * Starts a scene switch from a button. On click it disables the button and UI interactions and
 * fades the black panel in. It then asks UtilitiesGen.LoadScene to load whereToSwitch in the
 * chosen mode with the given minimum and extra wait times.
 */
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ManagerSwitchSceneButton : ManagerBaseClass
{
    [SerializeField] RepoSwitchSceneButton repoSwitchSceneButton;
    [SerializeField] private SceneName whereToSwitch;
    [SerializeField] private LoadSceneMode sceneModeType;
    [SerializeField] private float minTotalTime;
    [SerializeField] private float extraWaitTime;
    protected override void Initialization()
    {
        repoSwitchSceneButton.button.onClick.AddListener(() =>
         {
             // The button is never made interactable again here, so further clicks cannot start a
             // second load.
             repoSwitchSceneButton.button.interactable = false;
             EventManager.Invoke(Topic.DisableUiInteractions);
             EventManager.Invoke<Visibility>(SwitchSceneSmoothTopics.BlackPanelSmoothSwitchScene, Visibility.On);
             UtilitiesGen.LoadScene(whereToSwitch, sceneModeType, minTotalTime: minTotalTime, extraWaitTime: extraWaitTime);
         });
    }


}
