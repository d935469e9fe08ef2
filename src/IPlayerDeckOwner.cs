/*
 * Contract that returns a GameObject for a given ability card value.
 */
using UnityEngine;
using UnityEngine.Events;

public interface IPlayerDeckOwner
{
	GameObject TakeAndGivePlayerCard(AbilityCardEnum _abilityCardEnum);
}
