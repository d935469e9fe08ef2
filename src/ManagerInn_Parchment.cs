/*
 * Controls the tutorial parchment. It starts hidden, fades in and out on request, types text with
 * a delay the caller gives, clears its text and hands out its repository. The fades return
 * nothing, so the tutorial follows them with fixed waits.
 */
using Package.EventManager.Implementation;
using UnityEngine;
using UnityEngine.UI;
using Package.CustomLibrary;

public class ManagerInn_Parchment : ManagerBaseClass
{
    public RepoInn_Parchment repo;

    protected override void PreInitialization()
    {
        // Hidden before any request arrives, so the tutorial can fade it in from nothing.
        UtilitiesUI.ObjectDeactivation(repo.parchmentCanvasGroup);
    }

    protected override void AddEvents()
    {
        Package.EventManager.EventManager.AddEvent(InnTopics.FadeInParchmentRequest, true);
        Package.EventManager.EventManager.AddEvent(InnTopics.FadeOutParchmentRequest, true);

        Package.EventManager.EventManager.AddEvent<RepoInn_Parchment>(InnTopics.GetParchmentRepoRequest, TopicType.Function, true);

        Package.EventManager.EventManager.AddEvent<Coroutine, string, float>(InnTopics.PrintTextOnParchmentRequest, TopicType.Function, true);
        Package.EventManager.EventManager.AddEvent(InnTopics.ClearParchmentTextRequest, true);
    }

    protected override void AddListeners()
    {
        Package.EventManager.EventManager.AddListener(InnTopics.FadeInParchmentRequest, () =>
        {
            UtilitiesUI.ObjectActivation(repo.parchmentCanvasGroup, .5f);

        });

        Package.EventManager.EventManager.AddListener(InnTopics.FadeOutParchmentRequest, () =>
        {
            UtilitiesUI.ObjectDeactivation(repo.parchmentCanvasGroup, 0, .5f);

        });

        Package.EventManager.EventManager.AddListener(InnTopics.GetParchmentRepoRequest, () => repo);

        // The float is the delay between typed characters; the tutorial passes the value from its
        // settings, which the inspector limits to 0.001 to 0.2.
        Package.EventManager.EventManager.AddListener(InnTopics.PrintTextOnParchmentRequest, (string _string, float _timeToCharAndOther) =>
        {
            return UtilitiesUI.WriteTextInTypewriterStyle(repo.parchmentText, _string, _timeToCharAndOther);



        });

        Package.EventManager.EventManager.AddListener(InnTopics.ClearParchmentTextRequest, () =>
        {
            repo.parchmentText.text = string.Empty;

        });


    }



}
