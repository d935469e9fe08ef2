/*
 * Three members are numbered from zero to two; PrimaryStatNewValue is the default.
 */
using UnityEngine;
using UnityEngine.UI;

public enum PrimaryStatTopics
{
	PrimaryStatNewValue = 0,
	PrimaryStatVisibility = 1,
	PrimaryStatInitialization = 2,
}
