/*
 * Holds one shared static string callback, which stays null until something assigns it.
 */
using System;

public static class ConsoleDebugEvent
{
    public static Action<string> WriteLog;
}
