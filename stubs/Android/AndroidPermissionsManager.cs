// Stand-in for the UnityAndroidPermissions plugin's AndroidPermissionsManager (global namespace): a device that grants every request.
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Asks the device for permissions; the stand-in device grants each one and remembers it across launches, as a device
/// does, one a line in the file "permissions" under Application.persistentDataPath.
/// </summary>
public class AndroidPermissionsManager
{
    /// <summary>Grants every permission asked, reporting each to the callback.</summary>
    public static void RequestPermission(string[] permissionNames, AndroidPermissionCallback callback)
    {
        foreach (string permission in permissionNames)
        {
            File.AppendAllLines(GrantsFile(), new[] { permission });
            if (callback != null)
            {
                callback.OnPermissionGranted(permission);
            }
        }
    }

    /// <summary>True when every named permission has been granted.</summary>
    public static bool AreAllPermissionsGranted(string[] permissionNames)
    {
        string[] granted = File.Exists(GrantsFile()) ? File.ReadAllLines(GrantsFile()) : new string[0];
        foreach (string permission in permissionNames)
        {
            if (Array.IndexOf(granted, permission) < 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>The file of the granted permissions.</summary>
    private static string GrantsFile()
    {
        return Path.Combine(Application.persistentDataPath, "permissions");
    }
}
