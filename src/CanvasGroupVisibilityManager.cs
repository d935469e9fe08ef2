/*
 * Shows or hides the CanvasGroup on this object when events named for its configured group fire.
 * Each topic is the show or hide prefix joined to the enum name, so every manager answers only for
 * its own group. The float payload is the fade duration handed to the UI utilities.
 */
using Package.CustomLibrary;
using UnityEngine;
using EventManager = Package.EventManager;

public class CanvasGroupVisibilityManager : ManagerBaseClass {
    [SerializeField] private CanvasGroupName canvasGroupName;
    private CanvasGroup canvasGroup;

    protected override void PreInitialization() {
        base.PreInitialization();
        // Cached here because both listener lambdas fade this CanvasGroup whenever their event
        // fires.
        canvasGroup = GetComponent<CanvasGroup>();
    }

    protected override void AddEvents() {
        base.AddEvents();
        EventManager.EventManager.AddEvent<float>(CanvasGroupVisibilityTopics.ShowCanvas + canvasGroupName.ToString(), TopicType.Event, true);
        EventManager.EventManager.AddEvent<float>(CanvasGroupVisibilityTopics.HideCanvas + canvasGroupName.ToString(), TopicType.Event, true);
    }

    protected override void AddListeners() {
        base.AddListeners();
        // Show passes the payload as its second argument and hide as its third; the other timing
        // arguments stay at zero.
        EventManager.EventManager.AddListener<float>(CanvasGroupVisibilityTopics.ShowCanvas + canvasGroupName.ToString(), (float _time) => UtilitiesUI.ObjectActivation(canvasGroup, _time, 0f, 0f));
        EventManager.EventManager.AddListener<float>(CanvasGroupVisibilityTopics.HideCanvas + canvasGroupName.ToString(), (float _time) => UtilitiesUI.ObjectDeactivation(canvasGroup, 0f, _time));
    }
}
