/*
 * Drives a hand pointer image that can move onto a given GameObject, blink its alpha indefinitely,
 * and stop blinking back to invisible. blinkCoroutine holds the single running blink, so repeated
 * start requests get the same coroutine back instead of starting another, and a stop request
 * clears it so the next start begins a new blink.
 */
using Package.CustomLibrary;
using UnityEngine;
using UnityEngine.UI;
using EventManager = Package.EventManager;

//questo script si trova sotto Manager_Hand, in InnScene

public class ManagerInn_Hand : ManagerBaseClass
{
    RepoInn_Hand repo;
    Coroutine blinkCoroutine;

    #region DATA FLOW

    protected override void PreInitialization()
    {
        repo = gameObject.GetComponent<RepoInn_Hand>();
        //azzero la transparenza
        var color = repo.handImage.color;
        color.a = 0;
        repo.handImage.color = color;
    }

    protected override void AddEvents()
    {
        EventManager.EventManager.AddEvent<Coroutine>(Topic.StartBlinkHandRequest, TopicType.Function);
        EventManager.EventManager.AddEvent<GameObject>(Topic.MoveHandRequest, TopicType.Event);
        EventManager.EventManager.AddEvent(Topic.StopBlinkHandRequest);
    }

    protected override void AddListeners()
    {
        // With ??, the assignment and the new BlinkAlpha call run only when no blink is stored;
        // otherwise the existing coroutine is returned.
        EventManager.EventManager.AddListener(Topic.StartBlinkHandRequest, () =>
            blinkCoroutine ?? (blinkCoroutine = UtilitiesUI.BlinkAlpha(repo.handImage, float.PositiveInfinity)));
        EventManager.EventManager.AddListener<GameObject>(Topic.MoveHandRequest,
            _buttonGameObject => UtilitiesUI.ObjectMoving(gameObject, _buttonGameObject, 0, _movePositionTrans: null));
        EventManager.EventManager.AddListener(Topic.StopBlinkHandRequest, () =>
        {
            if (blinkCoroutine != null) UtilitiesUI.StopUiCoroutine(blinkCoroutine);
            // Alpha is forced to 0 wherever the blink had reached, keeping the hand hidden until
            // the next start.
            repo.handImage.color = new Color(
                repo.handImage.color.r,
                repo.handImage.color.g,
                repo.handImage.color.b,
                0);
            blinkCoroutine = null;
        });
    }

    #endregion
}
