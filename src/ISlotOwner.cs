/*
 * Contract for slot holders: setup from a slot repository, plus event and listener registration
 * keyed by slot; listener registration also takes a Transform.
 */
using UnityEngine;
using UnityEngine.Events;

public interface ISlotOwner
{
	void PreInitialization(RepoDungeonGameSlot _repoDungeonGameSlot);

	void AddEvents(SlotEnum _slotEnum);

	void AddListeners(SlotEnum slotEnum, Transform _transform);
}
