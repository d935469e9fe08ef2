/*
 * Serializable node kinds numbered from zero to two; Standard is the default value.
 */
using System;

[Serializable]
public enum NodeType
{
	Standard = 0,
	LootRoom = 1,
	BossRoom = 2,
}
