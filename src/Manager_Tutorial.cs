using System.Collections;
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine;

/// <summary>
/// The abstract tutorial panel of the Inn and DungeonChoose scenes: fades the panel and writes one
/// tutorial line at a time in the way textActivationType says.
/// </summary>
public class Manager_Tutorial : ManagerBaseClass
{
    [SerializeField] private Repo_Tutorial repo;

    /// <summary>
    /// Standard shows a line at once, Fade fades it in, Typewriter types it.
    /// </summary>
    public TextActivationTypes textActivationType = TextActivationTypes.Typewriter;

    /// <summary>
    /// Seconds of the panel fades and of the text fade.
    /// </summary>
    public float fadeTime = 0.5f;

    /// <summary>
    /// Seconds per character of the typewriter.
    /// </summary>
    public float timePerCharacter = 0.025f;

    /// <summary>
    /// The panel starts hidden and lets clicks through.
    /// </summary>
    protected override void PreInitialization()
    {
        base.PreInitialization();

        repo.globalCanvasGroup.alpha = 0f;
        repo.globalCanvasGroup.interactable = false;
        repo.globalCanvasGroup.blocksRaycasts = false;
    }

    #region DATA FLOW

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.AddEvent<Coroutine>(Topic.FadeInAbstractTutorial, TopicType.Function, true);
        EventManager.AddEvent<Coroutine>(Topic.FadeOutAbstractTutorial, TopicType.Function, true);
        EventManager.AddEvent<Coroutine, string>(Topic.WriteTextAbstractTutorial, TopicType.Function, true);
        EventManager.AddEvent(Topic.ClearTextAbstractTutorial, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener<Coroutine>(Topic.FadeInAbstractTutorial, () => UtilitiesUI.ObjectActivation(repo.globalCanvasGroup, fadeTime));
        EventManager.AddListener<Coroutine>(Topic.FadeOutAbstractTutorial, () => UtilitiesUI.ObjectDeactivation(repo.globalCanvasGroup, 0f, fadeTime));
        EventManager.AddListener<Coroutine, string>(Topic.WriteTextAbstractTutorial, (_text) => StartCoroutine(WriteTextCO(_text)));
        EventManager.AddListener(Topic.ClearTextAbstractTutorial, () =>
        {
            repo.textComponent.text = string.Empty;
        });
    }

    #endregion

    /// <summary>
    /// Replaces the line shown with the new one; ends when the line is fully shown.
    /// </summary>
    private IEnumerator WriteTextCO(string _text)
    {
        switch (textActivationType)
        {
            case TextActivationTypes.Standard:
                repo.textComponent.text = _text;
                break;
            case TextActivationTypes.Fade:
                repo.textCanvasGroup.alpha = 0f;
                repo.textComponent.text = _text;
                yield return UtilitiesUI.ObjectActivation(repo.textCanvasGroup, fadeTime);
                break;
            case TextActivationTypes.Typewriter:
                repo.textComponent.text = string.Empty;
                yield return UtilitiesUI.WriteTextInTypewriterStyle(repo.textComponent, _text, timePerCharacter);
                break;
        }
    }
}
