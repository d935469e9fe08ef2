/*
 * Shows and hides the title canvas group with fades whose length the caller passes in seconds, and
 * can move the title up one level in the hierarchy.
 */
using Package.EventManager.Implementation;
using UnityEngine;
using Package.CustomLibrary;

public class ManagerInn_Title : ManagerBaseClass
{

    public CanvasGroup canvasGroup;

    protected override void PreInitialization()
    {
        // Called with zeros so the title starts hidden before the cutscene fades it in.
        UtilitiesUI.ObjectDeactivation(canvasGroup,0,0);
    }

    protected override void AddEvents()
    {

        Package.EventManager.EventManager.AddEvent<Coroutine,float>(InnTopics.FadeInTitleRequest,TopicType.Function,true);
        Package.EventManager.EventManager.AddEvent<Coroutine,float>(InnTopics.FadeOutTitleRequest,TopicType.Function,true);
        Package.EventManager.EventManager.AddEvent(InnTopics.ChangeTitleParent,true);
    }

    protected override void AddListeners()
    {
        Package.EventManager.EventManager.AddListener(InnTopics.FadeInTitleRequest,(float _seconds) =>
        {
            return UtilitiesUI.ObjectActivation(canvasGroup,_seconds);
        });

        Package.EventManager.EventManager.AddListener(InnTopics.FadeOutTitleRequest, (float _seconds) =>
        {
            return UtilitiesUI.ObjectDeactivation(canvasGroup,0,_seconds);
        });

        Package.EventManager.EventManager.AddListener(InnTopics.ChangeTitleParent, () =>
        {
            // Needs a parent; with no grandparent, SetParent(null) moves the title to the scene
            // root.
            transform.SetParent(transform.parent.parent);
        });

    }


}
