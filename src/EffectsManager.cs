using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Package.CustomLibrary;
using Package.EventManager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays what EffectsRepo holds: effects that travel between two hotspots and end with their ending,
/// cards dealt from one hotspot to another, and the flip that changes an inventory or shop card.
/// </summary>
public class EffectsManager : ManagerBaseClass
{
    /// <summary>
    /// Seconds an ending stays active at its hotspot before it goes back to its pool.
    /// </summary>
    private const float ENDINGTIME = 1f;
    /// <summary>
    /// Seconds of a whole card flip; the card changes half way.
    /// </summary>
    private const float FLIPTIME = 0.5f;

    [SerializeField] private EffectsRepo effectsRepo;

    #region DATA FLOW

    protected override void AddEvents()
    {
        base.AddEvents();

        EventManager.AddEvent<Coroutine, GenerateEffect[]>(EffectTopics.PlayEffectRequest, TopicType.Function, true);
        EventManager.AddEvent<Coroutine, GameObject, HotSpots, HotSpots, float>(EffectTopics.DeployCardRequest, TopicType.Function, true);
        EventManager.AddEvent<RotationCardsParameterClass>(EffectTopics.FlipAndChangeInventoryCardRequest, TopicType.Event, true);
        EventManager.AddEvent<AudioClipName, EffectBaseType>(EffectTopics.GetAudioClipRequest, TopicType.Function, true);
    }

    protected override void AddListeners()
    {
        base.AddListeners();

        EventManager.AddListener<Coroutine, GenerateEffect[]>(EffectTopics.PlayEffectRequest, PlayEffects);
        EventManager.AddListener<Coroutine, GameObject, HotSpots, HotSpots, float>(EffectTopics.DeployCardRequest, DeployCard);
        EventManager.AddListener<RotationCardsParameterClass>(EffectTopics.FlipAndChangeInventoryCardRequest, FlipAndChangeInventoryCard);
        EventManager.AddListener<AudioClipName, EffectBaseType>(EffectTopics.GetAudioClipRequest, effectsRepo.GetAudioClipFromBaseEffect);
    }

    #endregion

    /// <summary>
    /// Plays every effect at once; the coroutine ends when the last one has reached its end hotspot.
    /// </summary>
    public Coroutine PlayEffects(GenerateEffect[] _effects)
    {
        return StartCoroutine(PlayEffectsCO(_effects));
    }

    /// <summary>
    /// Moves the card from the first hotspot to the second in _time seconds.
    /// </summary>
    public Coroutine DeployCard(GameObject _card, HotSpots _from, HotSpots _to, float _time)
    {
        _card.transform.position = GetHotspotPosition(_from);

        return UtilitiesUI.ObjectMoving(_card, GetHotspotPosition(_to), _time);
    }

    /// <summary>
    /// Turns the slot a quarter round, puts the new card in it as its first child, then turns it back.
    /// </summary>
    public void FlipAndChangeInventoryCard(RotationCardsParameterClass _parameters)
    {
        StartCoroutine(FlipAndChangeInventoryCardCO(_parameters));
    }

    private IEnumerator PlayEffectsCO(GenerateEffect[] _effects)
    {
        List<Coroutine> playing = new List<Coroutine>();

        for (int i = 0; i < _effects.Length; i++)
        {
            playing.Add(StartCoroutine(PlayEffectCO(_effects[i])));
        }

        for (int i = 0; i < playing.Count; i++)
        {
            yield return playing[i];
        }
    }

    /// <summary>
    /// Sends the path's shots one after the other, each with its number of pool objects, then plays the
    /// ending at the end hotspot with its clip. A name with no path sends one object.
    /// </summary>
    private IEnumerator PlayEffectCO(GenerateEffect _effect)
    {
        EffectPath path = effectsRepo.GetPath(_effect.path);
        Vector3 start = GetHotspotPosition(_effect.start);
        Vector3 end = GetHotspotPosition(_effect.end);
        List<GameObject> pool = effectsRepo.GetAttackPool(_effect.baseType);
        List<Coroutine> moving = new List<Coroutine>();

        int shots = path != null ? path.effectShots.Length : 1;

        for (int i = 0; i < shots; i++)
        {
            if (i > 0)
            {
                yield return new WaitForSeconds(path.delayBetweenShots);
            }

            int components = path != null ? path.effectShots[i].howManyComponents : 1;

            for (int j = 0; j < components; j++)
            {
                // Active at once, so the pool gives the next component another object.
                GameObject effectObject = effectsRepo.GetPoolObject(pool);
                effectObject.transform.position = start;
                effectObject.SetActive(true);

                // Components of one shot bend to alternate sides.
                float side = j % 2 == 0 ? 1f : -1f;
                moving.Add(StartCoroutine(MoveAlongPathCO(effectObject, start, end, path, side, _effect.time)));
            }
        }

        for (int i = 0; i < moving.Count; i++)
        {
            yield return moving[i];
        }

        EffectSpecificEnding ending = effectsRepo.GetSpecificEnding(_effect.baseType, _effect.ending);

        if (ending != EffectSpecificEnding.None)
        {
            GameObject endingObject = effectsRepo.GetEffectEnding(ending);
            endingObject.transform.position = end;
            endingObject.SetActive(true);

            AudioClipName clip = effectsRepo.GetAudioClipFromEnding(ending);

            if (clip != AudioClipName.None)
            {
                EventManager.Invoke<AudioClipName>(SoundManagerTopics.PlayEffect, clip);
            }

            StartCoroutine(DeactivateCO(endingObject, ENDINGTIME));
        }
    }

    /// <summary>
    /// Moves the object along the path's shape in _time seconds, then returns it to its pool.
    /// </summary>
    private IEnumerator MoveAlongPathCO(GameObject _object, Vector3 _start, Vector3 _end, EffectPath _path, float _side, float _time)
    {
        float step = 0f;

        while (step < 1f)
        {
            yield return null;

            step = _time > 0f ? Mathf.Min(1f, step + Time.deltaTime / _time) : 1f;

            _object.transform.position = GetPathPosition(_start, _end, _path, _side, step);
        }

        _object.SetActive(false);
    }

    /// <summary>
    /// The point at _step (0 to 1) of the path: a straight line bent sideways by the curvature, once for a
    /// SimpleCurve, in waves of `iterations` for a Helix, and with loops along the way for a Curl. Both
    /// ends are the hotspots themselves.
    /// </summary>
    private Vector3 GetPathPosition(Vector3 _start, Vector3 _end, EffectPath _path, float _side, float _step)
    {
        Vector3 position = Vector3.Lerp(_start, _end, _step);

        if (_path == null)
        {
            return position;
        }

        Vector3 direction = (_end - _start).normalized;
        Vector3 sideways = new Vector3(-direction.y, direction.x, 0f) * _path.curvature * _side;

        switch (_path.pathType)
        {
            case PathType.Helix:
                return position + sideways * Mathf.Sin(2f * Mathf.PI * _path.iterations * _step);
            case PathType.Curl:
                return position + sideways * Mathf.Sin(Mathf.PI * _step)
                    + direction * _path.curvature * 0.5f * Mathf.Sin(2f * Mathf.PI * _path.iterations * _step);
            default:
                return position + sideways * Mathf.Sin(Mathf.PI * _step);
        }
    }

    private IEnumerator DeactivateCO(GameObject _object, float _delay)
    {
        yield return new WaitForSeconds(_delay);

        _object.SetActive(false);
    }

    /// <summary>
    /// The slot turns to the side of the direction, its first child is replaced by a copy of the new
    /// card (with the sold overlay, the equipped outline and, in the inventory, the sell price of a
    /// third), then the slot turns back to where it was.
    /// </summary>
    private IEnumerator FlipAndChangeInventoryCardCO(RotationCardsParameterClass _parameters)
    {
        Transform slot = _parameters.parent;
        Vector3 rotation = slot.eulerAngles;
        Vector3 quarterTurn = new Vector3(0f, 90f * (int)_parameters.rotationDirection, 0f);

        yield return slot.DORotate(rotation + quarterTurn, FLIPTIME / 2f).WaitForCompletion();

        if (slot.childCount > 0)
        {
            GameObject oldCard = slot.GetChild(0).gameObject;
            oldCard.transform.SetParent(null);
            Destroy(oldCard);
        }

        GameObject card = EventManager.Invoke<GameObject, GameObject, RectTransform, bool>(Inventory_Topics.InstantiateCard, _parameters.secondCard, _parameters.parent, false);
        card.transform.SetSiblingIndex(0);

        EquipmentCard equipmentCard = card.GetComponent<EquipmentCard>();

        if (equipmentCard != null)
        {
            if (_parameters.sold)
            {
                GameObject soldImage = Instantiate(equipmentCard.commonData.background.gameObject, card.transform);
                soldImage.GetComponent<Image>().sprite = EventManager.Invoke<Sprite>(Inventory_Topics.GetSoldImageRequest);
            }

            if (_parameters.equipped && equipmentCard.graphicInstanceData.outlineEquippedCard != null)
            {
                equipmentCard.graphicInstanceData.outlineEquippedCard.color = Color.white;
            }

            if (_parameters.scene == "Inventory")
            {
                equipmentCard.economyData.priceValue /= 3;
                equipmentCard.economyData.priceText.text = equipmentCard.economyData.priceValue.ToString();
            }
        }

        slot.eulerAngles = rotation - quarterTurn;

        yield return slot.DORotate(rotation, FLIPTIME / 2f).WaitForCompletion();
    }

    private Vector3 GetHotspotPosition(HotSpots _hotSpot)
    {
        return EventManager.Invoke<Vector3, HotSpots>(EffectTopics.HotspotPositionRequest, _hotSpot);
    }
}
