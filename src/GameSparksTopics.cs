/*
 * Four members are explicitly numbered from zero to three; GetSaveSlotRequest is the zero default.
 */
using UnityEngine;
using UnityEngine.Events;

public enum GameSparksTopics
{
	GetSaveSlotRequest = 0,
	LoadSlotData = 1,
	LoginRequest = 2,
	DeleteAllLocalFiles = 3,
}
