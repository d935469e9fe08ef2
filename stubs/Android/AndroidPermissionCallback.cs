// Stand-in for the UnityAndroidPermissions plugin's AndroidPermissionCallback (global namespace): the granted/denied actions.
using System;
using UnityEngine;

/// <summary>Receives the answer to a permission request.</summary>
public class AndroidPermissionCallback : AndroidJavaProxy
{
    private readonly Action<string> onGranted;
    private readonly Action<string> onDenied;

    /// <summary>A callback with an action for each granted and each denied permission (either may be null).</summary>
    public AndroidPermissionCallback(Action<string> onGrantedCallback, Action<string> onDeniedCallback)
        : base("com.unity3d.plugin.UnityAndroidPermissions$IPermissionRequestResult")
    {
        onGranted = onGrantedCallback;
        onDenied = onDeniedCallback;
    }

    /// <summary>Reports a granted permission.</summary>
    public virtual void OnPermissionGranted(string permissionName)
    {
        if (onGranted != null)
        {
            onGranted(permissionName);
        }
    }

    /// <summary>Reports a denied permission.</summary>
    public virtual void OnPermissionDenied(string permissionName)
    {
        if (onDenied != null)
        {
            onDenied(permissionName);
        }
    }
}
