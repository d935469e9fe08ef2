/*
 * Three phases are numbered from zero to two, with MailPhase as the zero default.
 */
using UnityEngine;
using UnityEngine.Events;

public enum PasswordResetPhase
{
	MailPhase = 0,
	CodePhase = 1,
	NewPasswordPhase = 2,
}
