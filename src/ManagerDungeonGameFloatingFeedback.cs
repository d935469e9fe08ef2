/*
 * Shows pooled floating numbers on a UI canvas when the SpawnFloatingFeedback event arrives with a
 * position, a signed value, a size multiplier and a duration. The listener takes the first pool
 * entry not marked busy, or instantiates the prefab under this object and adds it to the pool. It
 * then positions, sizes and colours that entry's text. FloatingCo fades the entry in, moves it
 * upward while fading it out, and clears its busy flag so later events can reuse it.
 */
using DG.Tweening;
using Package.CustomLibrary;
using Package.EventManager;
using Package.EventManager.Implementation;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ManagerDungeonGameFloatingFeedback : ManagerBaseClass
{
    [SerializeField] private RepoDungeonGameFloatingFeedback repoDungeonGameFloatingFeedback;
    [SerializeField] private float tolerance;

    // MONOBEHAVIOUR EVENTS -----------------------------------------------------------------------
    // Initialization
    protected override void AddEvents()
    {
        base.AddEvents();
        // The topic is registered with four typed arguments, so the listener below must use the
        // same order: Vector3, int, float, float.
        EventManager.AddEvent<Vector3, int, float, float>(FloatingFeedbackTopics.SpawnFloatingFeedback, TopicType.Event);
    }
    protected override void AddListeners()
    {
        base.AddListeners();
        EventManager.AddListener<Vector3, int, float, float>(FloatingFeedbackTopics.SpawnFloatingFeedback, (Vector3 _where, int _value, float _scaleMulti, float _time) =>
        {
            // Find returns null when the pool is empty or every entry is busy, and that grows the
            // pool by one instance.
            FloatingTextInstanceData _floatingTextInstanceData = repoDungeonGameFloatingFeedback.floatingPool.Find(x => x.busy == false);
            if (_floatingTextInstanceData == null)
            {
                _floatingTextInstanceData = Instantiate(repoDungeonGameFloatingFeedback.floatingPrefab, gameObject.transform).GetComponent<FloatingTextInstanceData>();
                repoDungeonGameFloatingFeedback.floatingPool.Add(_floatingTextInstanceData);
            }

            _floatingTextInstanceData.lastPositionAssigned = _where;
            // The entry is marked busy before its coroutine starts, so a second event in the same
            // frame cannot pick the same instance.
            _floatingTextInstanceData.busy = true;
            _floatingTextInstanceData.gameObject.transform.position = _where;
            // The size is the prefab's scaled for this spawn, so a reused instance keeps nothing of
            // an earlier spawn's scaling.
            _floatingTextInstanceData.gameObject.GetComponent<RectTransform>().sizeDelta = repoDungeonGameFloatingFeedback.floatingPrefab.GetComponent<RectTransform>().sizeDelta * _scaleMulti;

            // Positive values are heals shown as "+5" in green, negative ones are damage shown as
            // "-5" in red, and zero shows nothing and frees the instance again.
            if (_value > 0)
            {
                _floatingTextInstanceData.value.text = "+" + _value.ToString();
                _floatingTextInstanceData.value.color = Color.green;
            }
            else if (_value < 0)
            {
                _floatingTextInstanceData.value.text = _value.ToString();
                if (_value < 0) _floatingTextInstanceData.value.color = Color.red;
                else
                {
                    _floatingTextInstanceData.gameObject.transform.position = _floatingTextInstanceData.gameObject.transform.position + Vector3.right * 5.0f;
                    _floatingTextInstanceData.value.color = Color.white;
                }
            }
            else
            {
                _floatingTextInstanceData.busy = false;
                return;
            }

            // _time becomes both the travel time and the fade-out time in FloatingCo.
            StartCoroutine(FloatingCo(_floatingTextInstanceData, _time));
        });
    }
    private IEnumerator FloatingCo(FloatingTextInstanceData _floatingInstanceData, float _floatingTime)
    {
        yield return _floatingInstanceData.canvasGroup
        .ObjectEnhancedActivation(1f, 0.0f);

        // Moves the text 25 units up from its spawn point over _floatingTime. This call is not
        // yielded, so the movement runs alongside the fade-out below.
        UtilitiesUI.ObjectMoving(_floatingInstanceData.gameObject, _floatingInstanceData.gameObject.transform.position + Vector3.up * 25f, _floatingTime);

        yield return _floatingInstanceData.canvasGroup
        .ObjectEnhancedDeactivation(1f, 0.0f, _floatingTime);

        // The instance returns to the pool only after the fade-out yield has finished.
        _floatingInstanceData.busy = false;
    }
}
