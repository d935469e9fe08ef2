/*
 * Members run from eight to eleven, so the default value of zero matches none of them.
 */
using UnityEngine;
using UnityEngine.UI;

public enum MarkerTopics
{
	FireMarkerChanged = 8,
	IceMarkerChanged = 9,
	PoisonMarkerChanged = 10,
	InvulnerabilityMarkerChanged = 11,
}
