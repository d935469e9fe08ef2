/*
 * Contract with one method that receives a new ShieldState value.
 */
using UnityEngine;
using UnityEngine.Events;

public interface IShieldOwner
{
	void UpdateShieldStatus(ShieldState _newValue);
}
