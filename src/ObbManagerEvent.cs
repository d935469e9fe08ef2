/*
 * Holds two static parameterless delegate fields, each null until a handler is assigned.
 */
using System;

public static class ObbManagerEvent
{
	public static Action GrantAllPermissions;

	public static Action CheckObb;
}
