/*
 * Swaps the sprite on a tutorial image whenever ChangeTutorialGameImageRequest carries a new one.
 * In Immediate mode the sprite is replaced at once; in Fade mode a coroutine fades the canvas
 * group out, swaps the sprite, fades back in, and keeps UI interaction disabled for the whole
 * sequence.
 */
using System.Collections;
using Package.CustomLibrary;
using UnityEngine;
using UnityEngine.UI;
using EventManager = Package.EventManager;

//this script is under repository of: ScrollRect > Show_MapImage

public class Manager_TutorialGameImage : ManagerBaseClass
{
    [SerializeField] Image image;
    [SerializeField] CanvasGroup canvasGroup;
    [SerializeField] ActivationType activation;

    enum ActivationType //if immediate it will not fade
    {
        Immediate,
        Fade
    }

    #region INITIALIZATION

    protected override void PreInitialization()
    {
        base.PreInitialization();
        // Only logs the missing reference; nothing here stops a later request from reaching the
        // null field.
        if (image == null || canvasGroup == null) Debug.LogError("Tutorial game image has failed initialization, please check it\n");
    }

    protected override void AddEvents()
    {
        base.AddEvents();
        EventManager.EventManager.AddEvent<Sprite>(TutorialGameImage_Topics.ChangeTutorialGameImageRequest,
            TopicType.Event);
    }

    protected override void AddListeners()
    {
        base.AddListeners();
        // Every request starts its own coroutine, so two requests in Fade mode can fade the same
        // canvas group at the same time.
        EventManager.EventManager.AddListener<Sprite>(TutorialGameImage_Topics.ChangeTutorialGameImageRequest,
            _sprite => { StartCoroutine(ChangeTutorialGameImageCO(_sprite)); });
    }

    #endregion

    IEnumerator ChangeTutorialGameImageCO(Sprite _sprite)
    {
        // This branch never yields, so the coroutine ends on its first step.
        if (activation.Equals(ActivationType.Immediate))
        {
            image.sprite = _sprite;
        }
        else
        {
            EventManager.EventManager.Invoke(Topic.DisableUiInteractions);
            // Yielding the returned coroutine makes the sprite change only after the fade out has
            // run.
            yield return UtilitiesUI.ObjectDeactivation(canvasGroup, 0, ConstantValues.FADEOUTTIME);
            image.sprite = _sprite;
            yield return UtilitiesUI.ObjectActivation(canvasGroup, ConstantValues.FADEINTIME);
            EventManager.EventManager.Invoke(Topic.EnableUiInteractions);
        }
    }
}
