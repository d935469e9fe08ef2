/*
 * Shows a spinning card with a random back sprite while loading. Initialization registers the
 * ShowCardFeedback and HideFeedback topics, and their listeners start ShowCard and HideCard.
 * rotationCoroutine is the shared state: ShowCard sets it when the spin starts. HideCard checks it
 * to know a card is up, fades the card out, restores the rotation saved in PreInitialization and
 * stops the spin.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;

public class ManagerAspectRatio_LoadingCard : ManagerBaseClass
{
    public float speed = 10;

    public Sprite[] sprites;
    public CanvasGroup canvasGroup;
    public RectTransform rectTransform;
    public Image backCard;

    private Coroutine rotationCoroutine;
    private Vector3 defaultRotation;
    public static bool GAME_IS_STARTED;

    protected override void PreInitialization ()
    {
        base.PreInitialization ();

        canvasGroup.alpha = 0;
        defaultRotation = rectTransform.eulerAngles;
        GAME_IS_STARTED = false;
    }

    protected override void Initialization ()
    {
        base.Initialization ();

        UtilitiesGen.CallMethod (0.1f, () =>
        {
            EventManager.AddEvent (LoadingCard_Topics.ShowCardFeedback, false);
            EventManager.AddEvent (LoadingCard_Topics.HideFeedback, false);

            EventManager.AddListener (LoadingCard_Topics.ShowCardFeedback, delegate
            {
                StartCoroutine (ShowCard ());
            });

            EventManager.AddListener (LoadingCard_Topics.HideFeedback, delegate
            {
                StartCoroutine (HideCard ());
            });
        });
    }

    IEnumerator ShowCard ()
    {
        yield return new WaitForSecondsRealtime (0.1f);

        if (SceneManager.GetActiveScene ().name != SceneName.AspectRatio.ToString ())
        {
            // Outside the AspectRatio scene, no second card starts while one spins, and scenes
            // with build index below 4 never show one; in the AspectRatio scene the card is always
            // shown.
            if (rotationCoroutine != null || SceneManager.GetActiveScene ().buildIndex < 4)
                yield break;
        }

        //Random
        backCard.sprite = sprites[Random.Range (0, sprites.Length)];

        UtilitiesUI.ObjectActivation (canvasGroup, 0.25f);
        rotationCoroutine = StartCoroutine (RotateLoadingCardCO ());
    }

    IEnumerator HideCard ()
    {
        yield return new WaitForSecondsRealtime (0.3f);

        // With no spin running there is nothing to hide, so the fade and rotation reset are
        // skipped.
        if (rotationCoroutine == null)
            yield break;

        yield return UtilitiesUI.ObjectDeactivation (canvasGroup, 0, 0.25f);

        rectTransform.eulerAngles = defaultRotation;

        StopCoroutine (rotationCoroutine);
        rotationCoroutine = null;
    }

    IEnumerator RotateLoadingCardCO ()
    {
        Vector3 temp_rotation = rectTransform.eulerAngles;

        while (true)
        {
            // speed is in degrees per second, so at 10 a full turn takes 36 seconds; the angle
            // accumulates in a local copy instead of being reread from the transform.
            temp_rotation.y += Time.deltaTime * speed;
            rectTransform.eulerAngles = temp_rotation;
            yield return null;
        }
    }
}
