/*
 * LootWindowVisibility is the only member and is explicitly zero, so it is also the default.
 */
using UnityEngine;
using UnityEngine.UI;

public enum LootShowerTopics
{
	LootWindowVisibility = 0,
}
