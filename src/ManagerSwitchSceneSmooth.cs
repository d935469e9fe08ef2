/*
 * Drives the full-screen black panel that covers scene changes. It starts opaque and blocking
 * input, then fades out as soon as the scene pre-initializes. Other code shows or hides it through
 * the BlackPanelSmoothSwitchScene event. It can also call the two function topics, which return
 * the Coroutine running the fade so the caller can wait on it.
 */
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using UnityEngine;

public class ManagerSwitchSceneSmooth : ManagerBaseClass
{
    [SerializeField] RepoSwitchSceneSmooth repoSwitchSceneSmooth;

    protected override void PreInitialization()
    {
        base.PreInitialization();
        // Forcing full alpha and input blocking first means the scene opens covered, and the
        // fade-out below then reveals it.
        repoSwitchSceneSmooth.canvasGroup.alpha = 1;
        repoSwitchSceneSmooth.canvasGroup.blocksRaycasts = true;
        repoSwitchSceneSmooth.canvasGroup.interactable = true;

        UtilitiesUI.ObjectEnhancedDeactivation(repoSwitchSceneSmooth.canvasGroup, 1, 0, ConstantValues.FADE_OUT_SWITCH_SCENE);
    }

    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.AddEvent<Visibility>(SwitchSceneSmoothTopics.BlackPanelSmoothSwitchScene);

        // For instantiators of the black panel
        EventManager.AddEvent<Coroutine, float, float, float>(SwitchSceneSmoothTopics.BlackPanelGenericSmooth, TopicType.Function);
        EventManager.AddEvent<Coroutine, Visibility>(SwitchSceneSmoothTopics.BlackPanelGenericCanvasManipulation, TopicType.Function);
    }
    protected override void AddListeners()
    {
        base.AddListeners();
        // On fades the panel in with FADE_IN_SWITCH_SCENE and Off fades it out with
        // FADE_OUT_SWITCH_SCENE; any other Visibility does nothing.
        EventManager.AddListener<Visibility>(SwitchSceneSmoothTopics.BlackPanelSmoothSwitchScene, (Visibility _visibilityState) =>
        {
            if (_visibilityState == Visibility.On)
            {
                UtilitiesUI.ObjectEnhancedActivation(repoSwitchSceneSmooth.canvasGroup, 1, ConstantValues.FADE_IN_SWITCH_SCENE, 0, 0);
            }
            else
            if (_visibilityState == Visibility.Off)
            {
                UtilitiesUI.ObjectEnhancedDeactivation(repoSwitchSceneSmooth.canvasGroup, 1, 0, ConstantValues.FADE_OUT_SWITCH_SCENE);
            }
        });

        // Lets the caller choose fade-in, wait and fade-out times in one call and returns the
        // coroutine running them.
        EventManager.AddListener<Coroutine, float, float, float>(SwitchSceneSmoothTopics.BlackPanelGenericSmooth, (float _fadeIn, float _wait, float _fadeOut) =>
        {
            return UtilitiesUI.ObjectEnhancedActivation(repoSwitchSceneSmooth.canvasGroup, 1, _fadeIn, _wait, _fadeOut);
        });

        EventManager.AddListener<Coroutine, Visibility>(SwitchSceneSmoothTopics.BlackPanelGenericCanvasManipulation, (Visibility _visibilityState) =>
        {
            if (_visibilityState == Visibility.On)
            {
                return UtilitiesUI.ObjectEnhancedActivation(repoSwitchSceneSmooth.canvasGroup, 1, ConstantValues.FADEINBLACKPANEL, 0, 0, 0);
            }
            else
           if (_visibilityState == Visibility.Off)
            {
                return UtilitiesUI.ObjectEnhancedDeactivation(repoSwitchSceneSmooth.canvasGroup, 1, 0, ConstantValues.FADEOUTBLACKPANEL, 0);
            }
            // Any Visibility other than On or Off returns null, so a caller waiting on the result
            // gets no coroutine.
            return null;

        });
    }
}
