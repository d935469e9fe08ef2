/*
 * Three members are explicitly numbered from zero to two; QuittingFeedback is the default.
 */
using UnityEngine;
using UnityEngine.Events;

public enum InnErrorQuitFeedbackTopics
{
	QuittingFeedback = 0,
	LogoutErrorFeedback = 1,
	CloseAndResetScroll = 2,
}
