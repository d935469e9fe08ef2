/*
 * Drives the innkeeper dialogue panel through EventManager topics: fading it in and out, typing
 * text onto its parchment and clearing that text. Fading the panel in also fades the inn scene out
 * after a short delay, and fading it out fades the inn scene back in, so the two views swap.
 */
using Package.EventManager.Implementation;
using Package.CustomLibrary;
using UnityEngine;
using UnityEngine.UI;

public class ManagerInn_Innkeeper : ManagerBaseClass
{


    public RepoInn_Innkeeper repo;
    private Coroutine fadeCoroutine;

    protected override void AddEvents()
    {

        Package.EventManager.EventManager.AddEvent<Coroutine>(InnTopics.FadeInInnkeeperPanelRequest, TopicType.Function, true);
        Package.EventManager.EventManager.AddEvent<Coroutine>(InnTopics.FadeOutInnkeeperPanelRequest, TopicType.Function ,true);

        Package.EventManager.EventManager.AddEvent<Coroutine>(InnTopics.GetCoroutineReferenceOfFadeOutInnkeeperRequest, TopicType.Function , true);

        Package.EventManager.EventManager.AddEvent<Coroutine , string>(InnTopics.WriteOnInnkeeperParchment ,TopicType.Function , true);
        Package.EventManager.EventManager.AddEvent(InnTopics.ClearTextInnkeeperParchmentRequest , true);

    }

    protected override void AddListeners()
    {

        Package.EventManager.EventManager.AddListener(InnTopics.FadeInInnkeeperPanelRequest, () =>
        {
            //After half a sec it fades out the inn scene

            UtilitiesGen.CallMethod(0.5f,()=>Package.EventManager.EventManager.Invoke<Coroutine>(InnTopics.FadeOutInnSceneRequest));



            // Returns the fade coroutine so a caller can yield on it; the scene fade-out scheduled
            // above runs alongside it.
            return UtilitiesUI.ObjectActivation(repo.canvasGroup,.5f);

            


        });

        Package.EventManager.EventManager.AddListener(InnTopics.FadeOutInnkeeperPanelRequest, () =>
        {
            // The coroutine is kept in fadeCoroutine so the reference request below can hand it
            // out; before the first fade-out that request returns null.
            fadeCoroutine = UtilitiesUI.ObjectDeactivation(repo.canvasGroup, 0, .5f);

            
            Package.EventManager.EventManager.Invoke<Coroutine>(InnTopics.FadeInInnSceneRequest);
            
           return fadeCoroutine;

        
        });

        Package.EventManager.EventManager.AddListener(InnTopics.GetCoroutineReferenceOfFadeOutInnkeeperRequest, () => fadeCoroutine);

        Package.EventManager.EventManager.AddListener(InnTopics.WriteOnInnkeeperParchment, (string _text) =>
        {
            // Types the text with 0.025 seconds per step and returns the coroutine, which callers
            // yield on before waiting for a click.
            return UtilitiesUI.WriteTextInTypewriterStyle(repo.parchmentInnkeeperText, _text, 0.025f);
        });

        Package.EventManager.EventManager.AddListener(InnTopics.ClearTextInnkeeperParchmentRequest, () =>
         {
             repo.parchmentInnkeeperText.text = string.Empty;
         });


    }




}
