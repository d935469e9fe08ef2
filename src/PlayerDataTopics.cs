/*
 * Reinitialize is the only member and is explicitly zero, so it is also the default.
 */
using UnityEngine;
using UnityEngine.Events;

public enum PlayerDataTopics
{
	Reinitialize = 0,
}
