/*
 * Three members are numbered from zero to two; Victory is the zero default.
 */
using UnityEngine;
using UnityEngine.UI;

public enum GameoverTopics
{
	Victory = 0,
	Loss = 1,
	SetSurrenderImage = 2,
}
