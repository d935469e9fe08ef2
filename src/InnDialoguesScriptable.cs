/*
 * Holds the inn's dialogue content as a Unity asset: ferryman tutorial lines with a per-class
 * choice, a three-part inn tutorial, and innkeeper phrases grouped per dungeon. The text is stored
 * either as LanguageClass pairs or as plain string pages.
 */
using UnityEngine;

public class InnDialoguesScriptable : ScriptableObject
{
    public FerrymanTutorial ferrymanTutorial;
    public InnTutorials innTutorials;
    public InnkeeperDialoguesClass innkeeper;


    /// <summary>
    /// Serializable is needed so Unity stores these nested class fields inside the asset and shows
    /// them in the Inspector.
    /// </summary>
    [System.Serializable]
    public class FerrymanTutorial
    {
        public LanguageClass[] dialogues;
        public HeroClassChoice heroClass;
    }

    [System.Serializable]
    public class InnTutorials
    {
        public InnTutorial_1 firstTutorial;
    }

    [System.Serializable]
    public class HeroClassChoice
    {
        public LanguageClass warrior;
        public LanguageClass mage;
        public LanguageClass rogue;
    }

    [System.Serializable]
    public class InnTutorial_1
    {
        public LanguageClass[] firstPartInn;
        public LanguageClass[] secondPartInnkeeper;
        public LanguageClass[] thirdPartInn;
    }


    [System.Serializable]
    public class InnkeeperDialoguesClass
    {
        public RandomDialogue firstDungeonPhrases;
        public RandomDialogue secondDungeonPhrases;
        public RandomDialogue thirdDungeonPhrases;
        public RandomDialogue fourthDungeonPhrases;
    }

    [System.Serializable]
    public class RandomDialogue
    {
        /// <summary>
        /// Each dungeon keeps its unlock lines apart from its random phrases, and each
        /// PhrasesForUnlockedDungeon entry groups its own array of pages.
        /// </summary>
        [TextArea(1, 15)] public string[] unlockDialogue;
        public PhrasesForUnlockedDungeon[] randomDialogues;
    }

    [System.Serializable]
    public class PhrasesForUnlockedDungeon
    {
        [TextArea(1, 15)] public string[] pages;
    }
}

/// <summary>
/// Each entry carries the same line in two languages; TextArea only changes how the Inspector edits
/// the string.
/// </summary>
[System.Serializable]
public class LanguageClass
{
    [TextArea(1, 15)] public string italianDialogue;
    [TextArea] public string englishDialogue;
}
