using System.Collections;
using Package.CustomLibrary;
using UnityEngine;
using UnityEngine.UI;
using EventManager = Package.EventManager;

//questo script si trova sotto Manager_Tutorials istanziato da Manager_Start, in InnScene

public class ManagerInn_Tutorials : ManagerBaseClass
{
    RepoInn_Tutorials repo;

    #region DATA FLOW

    protected override void PreInitialization()
    {
        repo = gameObject.GetComponent<RepoInn_Tutorials>();
    }

    protected override void AddEvents()
    {
        EventManager.EventManager.AddEvent<Coroutine>(
            InnTopics.StartFirstPartOfInnTutorialRequest, TopicType.Function, false);
    }

    protected override void AddListeners()
    {
        EventManager.EventManager.AddListener<Coroutine>(
            InnTopics.StartFirstPartOfInnTutorialRequest, () => StartCoroutine(StartFirstTutorialCO()));
    }

    #endregion

    /// <summary>
    /// Input is blocked for the whole passive part; the dynamic listeners go on first so the
    /// innkeeper click, enabled at the end, already starts part two.
    /// </summary>
    IEnumerator StartFirstTutorialCO() //la prima parte del tutorial è passivo, poi diventa attivo
    {
        EventManager.EventManager.Invoke(Topic.DisableUiInteractions);
        AddDynamicListeners();
        //fade in dell'abstract panel
        yield return EventManager.EventManager.Invoke<Coroutine>(Topic.FadeInAbstractTutorial);
        //start tutorial
        var dialoguesFirstTutorial =
            EventManager.EventManager.Invoke<InnDialoguesScriptable.InnTutorials>(InnTopics
                .GetInnDialogueTutorialsRequest);
        foreach (LanguageClass dialogueClass in dialoguesFirstTutorial.firstTutorial.firstPartInn)
        {
            yield return EventManager.EventManager.Invoke<Coroutine, string>(Topic.WriteTextAbstractTutorial,
                dialogueClass.italianDialogue);
            // The next line waits for a fresh left click; one click both ends the typing wait and
            // advances, so a click during typing is not counted.
            yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
        }

        //fade out dell'abstractPanel
        yield return EventManager.EventManager.Invoke<Coroutine>(Topic.FadeOutAbstractTutorial);
        //dopo il tutorial, invio la mano al boss e faccio il blink
        EventManager.EventManager.Invoke(Topic.MoveHandRequest,
            repo.innkeeperButton.gameObject); //spostamento mano 
        EventManager.EventManager.Invoke<Coroutine>(Topic.StartBlinkHandRequest); //fade in/out della mano
        // Only the innkeeper button is left clickable before input is re-enabled, so the player
        // can only go forward in the tutorial.
        UtilitiesUI.AllowSpecificInteraction(repo.innkeeperButton); // signoro sono i buttoni con i quali interagir
        EventManager.EventManager.Invoke(Topic.EnableUiInteractions);
    }

    /// <summary>
    /// Runs on every innkeeper click until the listeners are removed at the end of part three.
    /// </summary>
    IEnumerator StartSecondTutorialCO() //la seconda parte del tutorial è attivo 
    {
        EventManager.EventManager.Invoke(Topic.DisableUiInteractions);
        // The blink stops first, so the hand is hidden before the innkeeper panel covers the
        // screen.
        EventManager.EventManager.Invoke(Topic.StopBlinkHandRequest);
        yield return EventManager.EventManager.Invoke<Coroutine>(InnTopics
            .FadeInInnkeeperPanelRequest); // fade in dello scenario innkeeper (contiene la spiegazione)
        var dialoguesFirstTutorial =
            EventManager.EventManager.Invoke<InnDialoguesScriptable.InnTutorials>(InnTopics
                .GetInnDialogueTutorialsRequest);
        // The realtime wait keeps running when time scale is zero, so the text never starts before
        // the panel is visible.
        yield return new WaitForSecondsRealtime(0.8f); //tempo del fade in 
        EventManager.EventManager.Invoke(Topic.EnableUiInteractions);
        foreach (LanguageClass dialogueClass in dialoguesFirstTutorial.firstTutorial.secondPartInnkeeper)
        {
            // The parchment is cleared before each line, so every line is shown alone and not
            // appended.
            EventManager.EventManager.Invoke(InnTopics.ClearTextInnkeeperParchmentRequest);
            yield return EventManager.EventManager
                .Invoke<Coroutine, string>(InnTopics.WriteOnInnkeeperParchment, dialogueClass.italianDialogue);
            yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
        }

        EventManager.EventManager.Invoke(InnTopics.FadeInArrowRequest); //fade in dell'arrow
        UtilitiesUI.AllowSpecificInteraction(repo.arrowButton); // signoro è il buttone con il quale interagir
    }

    /// <summary>
    /// Starts from the arrow click; the arrow's own listener starts the innkeeper fade out, and
    /// this part waits on that same coroutine.
    /// </summary>
    IEnumerator StartThirdTutorialCO() //la terza parte del tutorial è passivo
    {
        EventManager.EventManager.Invoke(Topic.DisableUiInteractions);
        yield return EventManager.EventManager.Invoke<Coroutine>(InnTopics
            .GetCoroutineReferenceOfFadeOutInnkeeperRequest); //aspetto il fade out dell'innkeeper panel
        // The abstract text is cleared before fading in, so the last line of part one does not
        // show again.
        EventManager.EventManager.Invoke(Topic.ClearTextAbstractTutorial);
        //fade in del abstract panel
        yield return EventManager.EventManager.Invoke<Coroutine>(Topic.FadeInAbstractTutorial);
        EventManager.EventManager.Invoke(Topic.EnableUiInteractions);
        //comincio il terzo tutorial
        var dialoguesFirstTutorial =
            EventManager.EventManager.Invoke<InnDialoguesScriptable.InnTutorials>(InnTopics
                .GetInnDialogueTutorialsRequest);
        yield return new WaitForSecondsRealtime(0.25f);
        foreach (LanguageClass dialogueClass in dialoguesFirstTutorial.firstTutorial.thirdPartInn)
        {
            yield return EventManager.EventManager.Invoke<Coroutine, string>(Topic.WriteTextAbstractTutorial,
                dialogueClass.italianDialogue);
            yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
        }

        //fade out dell'abstract panel
        yield return EventManager.EventManager.Invoke<Coroutine>(Topic.FadeOutAbstractTutorial);
        UtilitiesUI.AllowSpecificInteraction(repo.dungeonChooseButton);
        EventManager.EventManager.Invoke(Topic.MoveHandRequest,
            repo.dungeonChooseButton.gameObject); //spostamento del dungeon choose button (hand)
        EventManager.EventManager.Invoke<Coroutine>(Topic.StartBlinkHandRequest); //fade out in della mano
        // The completion flag is set only after all three parts, so leaving earlier replays the
        // whole tutorial.
        EventManager.EventManager.Invoke<InnData>(Topic.InnDataReferenceRequest).FirstTutorialIsCompleted = true;
        // The listeners are removed so later innkeeper and arrow clicks do not start the tutorial
        // again.
        RemoveDynamicListeners();
    }

    #region DYNAMIC LISTENERS

    void AddDynamicListeners()
    {
        repo.innkeeperButton.onClick.AddListener(StartSecondTutorial); // listener per la 1.1
        repo.arrowButton.onClick.AddListener(StartThirdTutorial);
    }

    void RemoveDynamicListeners()
    {
        repo.innkeeperButton.onClick.RemoveListener(StartSecondTutorial);
        repo.arrowButton.onClick.RemoveListener(StartThirdTutorial);
    }

    void StartSecondTutorial()
    {
        StartCoroutine(StartSecondTutorialCO());
    }

    void StartThirdTutorial()
    {
        StartCoroutine(StartThirdTutorialCO());
    }

    #endregion
}
