/*
 * Answers HotspotPositionRequest events with the world position of the matching hot spot.
 * AddEvents registers the topic as a function, AddListeners binds GetHotspotPosition to it, and
 * each override runs the base version first.
 */
using System;
using Package.EventManager;
using UnityEngine;
using Random = UnityEngine.Random;

public class HotspotsManager : ManagerBaseClass {

    public HotSpot[] hotSpots;

    protected override void AddEvents() {
        base.AddEvents();
        EventManager.AddEvent<Vector3, HotSpots>(EffectTopics.HotspotPositionRequest, TopicType.Function, true);
    }
    protected override void AddListeners() {
        base.AddListeners();
        EventManager.AddListener<Vector3, HotSpots>(EffectTopics.HotspotPositionRequest, GetHotspotPosition);
    }

    /// <summary>
    /// Uses the first hot spot whose hotspotName equals the request; the position read needs such
    /// an entry to exist in hotSpots.
    /// </summary>
    public Vector3 GetHotspotPosition(HotSpots _hs) {
        return Array.Find(hotSpots, x => x.hotspotName == _hs).gameObject.transform.position;
    }

}
