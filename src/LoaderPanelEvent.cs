/*
 * Holds a static delegate field that takes a bool; it stays null until a handler is assigned.
 */
using System;

public static class LoaderPanelEvent
{
	public static Action<bool> ShowPermissionPanel;
}
