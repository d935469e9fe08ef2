// Stand-in for the UnityAndroidPermissions plugin's AndroidPermissionsManager (global namespace): a device that grants every request.
using System.Collections.Generic;
using UnityEngine.StandIn;

/// <summary>Asks the device for permissions; the stand-in device grants each one and remembers it.</summary>
public class AndroidPermissionsManager
{
    private static readonly HashSet<string> granted = new HashSet<string>();

    static AndroidPermissionsManager()
    {
        Engine.Resetting += granted.Clear;
    }

    /// <summary>Grants every permission asked, reporting each to the callback.</summary>
    public static void RequestPermission(string[] permissionNames, AndroidPermissionCallback callback)
    {
        foreach (string permission in permissionNames)
        {
            granted.Add(permission);
            if (callback != null)
            {
                callback.OnPermissionGranted(permission);
            }
        }
    }

    /// <summary>True when every named permission has been granted.</summary>
    public static bool AreAllPermissionsGranted(string[] permissionNames)
    {
        foreach (string permission in permissionNames)
        {
            if (!granted.Contains(permission))
            {
                return false;
            }
        }
        return true;
    }
}
