using System.Collections;
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine;

/// <summary>
/// Plays a scene's intro slides once per request: fades the slide screen in, shows each slide in
/// the repo's image until a click (or for loopTime seconds), then fades the screen out. The callers
/// keep the saved flag that makes it happen on the first visit only.
/// </summary>
public class ManagerLoopSlidesOneShot : ManagerBaseClass
{
    [SerializeField] private Repo_LoopSlidesOneShot repo;

    /// <summary>
    /// The scene whose request this manager serves: the topic is PlaySlidesLoopRequest + its name.
    /// </summary>
    public CandidateScene candidateScene;

    /// <summary>
    /// Click waits for a click on each slide, Auto shows each slide for loopTime seconds.
    /// </summary>
    public LoopTypeEnum loopType;
    public float loopTime = 3f;

    /// <summary>
    /// The slides in the order they are shown.
    /// </summary>
    public Sprite[] slides;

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

        EventManager.AddEvent<Coroutine>(LoopSlidesOneShot_Topics.PlaySlidesLoopRequest + candidateScene.ToString(), TopicType.Function, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener<Coroutine>(LoopSlidesOneShot_Topics.PlaySlidesLoopRequest + candidateScene.ToString(), () => StartCoroutine(PlaySlidesCO()));
    }

    #endregion

    /// <summary>
    /// The screen blocks the scene's input while it is shown.
    /// </summary>
    private IEnumerator PlaySlidesCO()
    {
        repo.image.sprite = slides.Length > 0 ? slides[0] : null;
        yield return UtilitiesUI.ObjectActivation(repo.globalCanvasGroup, ConstantValues.FADEINTIME);

        foreach (Sprite slide in slides)
        {
            repo.image.sprite = slide;

            // A full press and release, so a held press doesn't skip several slides.
            if (loopType.Equals(LoopTypeEnum.Click))
            {
                yield return new WaitUntil(() => Input.GetMouseButtonDown(0));
                yield return new WaitUntil(() => Input.GetMouseButtonUp(0));
            }
            else
            {
                yield return new WaitForSecondsRealtime(loopTime);
            }
        }

        yield return UtilitiesUI.ObjectDeactivation(repo.globalCanvasGroup, 0f, ConstantValues.FADEOUTTIME);
    }
}
