/*
 * Serializable path shapes with None at minus one, so the default of zero is SingleStraight.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public enum PathName
{
	None = -1,
	SingleStraight = 0,
	SingleCurved = 1,
	ThreeShotsStraight = 2,
	ThreeShotsCurved = 3,
	Crossed = 4,
	DoubleCrossed = 5,
}
