/*
 * Visibility is the only member and is explicitly zero, which also makes it the default value.
 */
using UnityEngine;
using UnityEngine.UI;

public enum LevelExitTopics
{
	Visibility = 0,
}
