/*
 * Runs the hero class choice. The class panel starts deactivated, and event topics let other code
 * fade it in (getting the fade coroutine back), fade it out, or read the selected class. Clicking
 * a class button records the choice and clears the parchment. It then types that class's dialogue
 * at the tutorial speed, asks for the extracted cards of that class, and requests the continue
 * button fade-in. selectedClass and activeCoroutine carry state from one click to the next.
 * SaveChoice writes a class index into the player stats.
 */
using Package.EventManager;
using Package.CustomLibrary;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public class ManagerInn_Class : ManagerBaseClass
{
    #region Public Variables

    public RepoInn_Class repo;

    #endregion

    #region Private Variables

    private Coroutine activeCoroutine;
    /// <summary>
    /// Stays None until the first valid click; this is the value returned by
    /// GetSelectedClassRequest.
    /// </summary>
    private ClassWarriorRogueMage selectedClass = ClassWarriorRogueMage.None;

    #endregion

    #region ManagerBaseClass Implementations

    protected override void PreInitialization()
    {
        UtilitiesUI.ObjectDeactivation(repo.classesCanvasGroup, 0f, 0f);
    }

    protected override void AddEvents()
    {
        // A Function topic returning the fade Coroutine, so a caller can yield until the panel has
        // faded in.
        EventManager.AddEvent<Coroutine>(InnTopics.FadeInClassesRequest, TopicType.Function);
        EventManager.AddEvent<ClassWarriorRogueMage>(InnTopics.GetSelectedClassRequest, TopicType.Function);
        EventManager.AddEvent(InnTopics.FadeOutClassesRequest);
    }

    protected override void AddListeners()
    {
        EventManager.AddListener(InnTopics.FadeInClassesRequest, new EventManager.CustomFunction<Coroutine>(() => UtilitiesUI.ObjectActivation(repo.classesCanvasGroup, 0.5f)));

        EventManager.AddListener(InnTopics.GetSelectedClassRequest, new EventManager.CustomFunction<ClassWarriorRogueMage>(() => this.selectedClass));

        EventManager.AddListener(InnTopics.FadeOutClassesRequest,new EventManager.CustomDelegate( () => 
        {
            UtilitiesUI.ObjectDeactivation(repo.classesCanvasGroup, 0f, 0.5f);
        }));

        // All three buttons run the same three steps; only the class passed differs.
        repo.mageButton.onClick.AddListener(() => 
        {
            ClassButtonActions(ClassWarriorRogueMage.Mage);
            ShowContinueButton();
            EventManager.RemoveListener(InnTopics.FadeInContinueButtonRequest, new EventManager.CustomDelegate(ShowContinueButton));
        });

        repo.rogueButton.onClick.AddListener(() => 
        {
            ClassButtonActions(ClassWarriorRogueMage.Rogue);
            ShowContinueButton();
            EventManager.RemoveListener(InnTopics.FadeInContinueButtonRequest, new EventManager.CustomDelegate(ShowContinueButton));
        });

        repo.warriorButton.onClick.AddListener(() => 
        {
            ClassButtonActions(ClassWarriorRogueMage.Warrior);
            ShowContinueButton();
            EventManager.RemoveListener(InnTopics.FadeInContinueButtonRequest, new EventManager.CustomDelegate(ShowContinueButton));
        });
    }

    private void ShowContinueButton() => EventManager.Invoke(InnTopics.FadeInContinueButtonRequest);

    #endregion

    #region Custom Methods

    private void ClassButtonActions(ClassWarriorRogueMage _class)
    {
        if(_class.Equals(ClassWarriorRogueMage.None))
        {
            Debug.Log("Parameter _class couldn't be ClassWarriorRogueMage.None\n");
            return;
        }

        // Clicking the class that is already selected does nothing, so its dialogue is not cleared
        // and retyped.
        if(selectedClass.Equals(_class))
        {
            return;
        }

        // Stops the previous typing coroutine so two class texts are never written onto the
        // parchment at once.
        if(activeCoroutine != null)
            StopCoroutine(activeCoroutine);

        selectedClass = _class;
        
        EventManager.Invoke(InnTopics.ClearParchmentTextRequest);
        float typeSpeed = EventManager.Invoke<float>(InnTopics.GetSpeedDialogueTutorialRequest);
        string txt = string.Empty;
        // Only the three real classes set txt; the italianDialogue field is the one read.
        switch(_class)
        {
            case ClassWarriorRogueMage.Warrior:
                txt = EventManager.Invoke<InnDialoguesScriptable.HeroClassChoice>(InnTopics.GetHeroClassChoiceDialogueRequest).warrior.italianDialogue;
                break;
            
            case ClassWarriorRogueMage.Mage:
                txt = EventManager.Invoke<InnDialoguesScriptable.HeroClassChoice>(InnTopics.GetHeroClassChoiceDialogueRequest).mage.italianDialogue;
                break;
            
            case ClassWarriorRogueMage.Rogue:
                txt = EventManager.Invoke<InnDialoguesScriptable.HeroClassChoice>(InnTopics.GetHeroClassChoiceDialogueRequest).rogue.italianDialogue;
                break;
        }

        // The returned Coroutine is kept so the next different click can stop it at the check
        // above.
        activeCoroutine = EventManager.Invoke<Coroutine, string, float>(InnTopics.PrintTextOnParchmentRequest, txt, typeSpeed);

        EventManager.Invoke(InnTopics.ShowExtractedCardsRequest, _class);
    }

    /// <summary>
    /// The int is cast straight to ClassWarriorRogueMage, so it must match the enum's underlying
    /// values.
    /// </summary>
    public void SaveChoice(int _class)
    {
        EventManager.Invoke<PlayerStats>(Topic.PlayerStatsReferenceRequest).ClassChoice = (ClassWarriorRogueMage)_class;
    }

    #endregion
}
