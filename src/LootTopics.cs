/*
 * Two members: StartLootSequence is zero and the default, and EndLootSequence is one.
 */
using UnityEngine;
using UnityEngine.UI;

public enum LootTopics
{
	StartLootSequence = 0,
	EndLootSequence = 1,
}
