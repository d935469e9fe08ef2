/*
 * Serves dialogue from an InnDialoguesScriptable asset through function topics, so other managers
 * can read text without a reference to the asset. Ferryman tutorial dialogues, hero class choice
 * texts and inn tutorials are returned as they are. Innkeeper phrases are looked up by the number
 * of unlocked dungeons, from 1 to 4, through a dictionary built in PreInitialization.
 */
using UnityEngine;
using Package.EventManager;
using System.Collections.Generic;

public class ManagerInn_Database : ManagerBaseClass
{
    #region Public Variables

    public InnDialoguesScriptable dialogueDatabase;

    #endregion

    #region Private Variables

    /// <summary>
    /// Keys 1 to 4 map to the innkeeper phrase groups. Any other key makes the lookups below throw
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<int, InnDialoguesScriptable.RandomDialogue> dict;

    #endregion

    #region ManagerBaseClass Implementations

    protected override void PreInitialization()
    {
        base.PreInitialization();
        // For example, dict[2] gives secondDungeonPhrases; both innkeeper listeners read from this
        // same table.
        dict = new Dictionary<int, InnDialoguesScriptable.RandomDialogue>()
        {
            { 1, dialogueDatabase.innkeeper.firstDungeonPhrases },
            { 2, dialogueDatabase.innkeeper.secondDungeonPhrases },
            { 3, dialogueDatabase.innkeeper.thirdDungeonPhrases },
            { 4, dialogueDatabase.innkeeper.fourthDungeonPhrases }
        };
    }

    protected override void AddEvents()
    {
        EventManager.AddEvent<LanguageClass[]>(InnTopics.GetFerrymanDialogueRequest, TopicType.Function);
        EventManager.AddEvent<InnDialoguesScriptable.HeroClassChoice>(InnTopics.GetHeroClassChoiceDialogueRequest, TopicType.Function);
        EventManager.AddEvent<string, int>(InnTopics.GetSpecificFerrymanDialogueRequest, TopicType.Function);
        EventManager.AddEvent<InnDialoguesScriptable.InnTutorials>(InnTopics.GetInnDialogueTutorialsRequest, TopicType.Function);
        EventManager.AddEvent<InnDialoguesScriptable.PhrasesForUnlockedDungeon[], int>(InnTopics.GetInnkeeperRandomPhrasesRequest, TopicType.Function);
        EventManager.AddEvent<string[], int>(InnTopics.GetInnkeeperUnlockPhraseRequest, TopicType.Function);
    }

    protected override void AddListeners()
    {
        EventManager.AddListener(InnTopics.GetFerrymanDialogueRequest, new EventManager.CustomFunction<LanguageClass[]>(() => { return dialogueDatabase.ferrymanTutorial.dialogues; }));

        EventManager.AddListener(InnTopics.GetHeroClassChoiceDialogueRequest, new EventManager.CustomFunction<InnDialoguesScriptable.HeroClassChoice>(() => dialogueDatabase.ferrymanTutorial.heroClass));

        // Indexes the ferryman dialogue array and returns only its italianDialogue text. An index
        // outside the array throws.
        EventManager.AddListener(InnTopics.GetSpecificFerrymanDialogueRequest, new EventManager.CustomFunction<string, int>((int index) => { return dialogueDatabase.ferrymanTutorial.dialogues[index].italianDialogue; }));

        EventManager.AddListener(InnTopics.GetInnDialogueTutorialsRequest, new EventManager.CustomFunction<InnDialoguesScriptable.InnTutorials>(() => { return dialogueDatabase.innTutorials; }));

        // For example, 3 unlocked dungeons returns thirdDungeonPhrases.randomDialogues.
        EventManager.AddListener(InnTopics.GetInnkeeperRandomPhrasesRequest, new EventManager.CustomFunction<InnDialoguesScriptable.PhrasesForUnlockedDungeon[], int>( (int _numberOfUnlockedDungeons) => 
        {
            return dict[_numberOfUnlockedDungeons].randomDialogues;
        }) );

        // Same key lookup, but returns the group's unlockDialogue strings.
        EventManager.AddListener(InnTopics.GetInnkeeperUnlockPhraseRequest, new EventManager.CustomFunction<string[], int>((int _unlockDungeons) => 
        {
            return dict[_unlockDungeons].unlockDialogue;
        }));

    }

    #endregion
}
