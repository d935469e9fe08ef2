// Stand-in for the Google Play OBB Downloader plugin's GooglePlayDownloader (global namespace): expansion files in a
// folder "obb" under Application.persistentDataPath; the package name comes from GAME_PACKAGE_NAME (default com.game.cards).
using System;
using System.IO;
using UnityEngine;

/// <summary>Finds and "downloads" the main expansion (OBB) file of the game.</summary>
public class GooglePlayDownloader
{
    /// <summary>The folder of the expansion files.</summary>
    public static string GetExpansionFilePath()
    {
        return Path.Combine(Application.persistentDataPath, "obb");
    }

    /// <summary>The main expansion file's path if it exists in that folder, else null.</summary>
    public static string GetMainOBBPath(string expansionFilePath)
    {
        string path = Path.Combine(expansionFilePath, MainFileName());
        return File.Exists(path) ? path : null;
    }

    /// <summary>Downloads the main expansion file: writes a blank one.</summary>
    public static void FetchOBB()
    {
        string folder = GetExpansionFilePath();
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, MainFileName()), new byte[0]);
    }

    private static string MainFileName()
    {
        string package = Environment.GetEnvironmentVariable("GAME_PACKAGE_NAME");
        return "main.1." + (string.IsNullOrEmpty(package) ? "com.game.cards" : package) + ".obb";
    }
}
