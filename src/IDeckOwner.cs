/*
 * Contract for deck holders: a pre-initialization step that takes a deck repository and a card
 * scale, plus event and listener registration keyed by character type.
 */
using UnityEngine;
using UnityEngine.Events;

public interface IDeckOwner
{
	void PreInitialization(RepoDungeonGameDeck _repoDungeonGameDeck, float _cardScale);

	void AddEvents(CharacterTypeEnum characterTypeEnum);

	void AddListeners(CharacterTypeEnum characterTypeEnum);
}
