/*
 * Three members are explicitly numbered from zero to two, with PushAllSaveData as the zero
 * default.
 */
using UnityEngine;
using UnityEngine.Events;

public enum GameSparksPersistentTopics
{
	PushAllSaveData = 0,
	InitializationPush = 1,
	LogoutRequest = 2,
}
