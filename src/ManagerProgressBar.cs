/*
 * Registers the scene-loading topic and answers it by loading the requested scene additively
 * through UtilitiesGen.LoadScene, passing the two timing values and the progress bar's image and
 * text.
 */
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;
using Package.CustomLibrary;
using UnityEngine.SceneManagement;

public class ManagerProgressBar : ManagerBaseClass
{
    /// <summary>
    /// Must be assigned, because its image and text are read on every load.
    /// </summary>
    public RepoProgressBar repoProgressBar;

    protected override void AddEvents()
    {
        EventManager.AddEvent<SceneName, float, float>(Topic.LoadSceneWithImageAndTextFeedback, TopicType.Event, true);
    }
    protected override void AddListeners()
    {
        EventManager.AddListener<SceneName, float, float>(Topic.LoadSceneWithImageAndTextFeedback, (_sceneToLoad, _minTotalTime, _extraWaitTime) =>
        {
            UtilitiesGen.LoadScene(_sceneToLoad, LoadSceneMode.Additive, _minTotalTime, _extraWaitTime, repoProgressBar.image, repoProgressBar.text);
        });
    }
}
