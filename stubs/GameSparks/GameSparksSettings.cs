// Stand-in for the GameSparks Unity SDK's global GameSparksSettings asset (the SDK's settings ScriptableObject).
using UnityEngine;

/// <summary>
/// The SDK's settings asset; the stand-in talks to an in-process server, so only the flag the game reads is kept.
/// </summary>
public class GameSparksSettings : ScriptableObject
{
    /// <summary>
    /// Whether this is a preview (not live) build; the stand-in is never one.
    /// </summary>
    public static bool PreviewBuild
    {
        get { return false; }
    }
}
