/*
 * Decides how the app leaves its first scene. Off Android, or with checkObb false, it loads scene
 * 1 straight away. On Android it builds the permission names and hooks ObbManagerEvent's
 * GrantAllPermissions and CheckObb. It then starts the OBB check if every permission is granted,
 * or else asks LoaderPanel to show its permission panel. CheckOBBDownload fetches the main
 * expansion file if it is absent, polls until its path appears, opens it, waits waitTime and loads
 * scene 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class ObbManager : MonoBehaviour
{
    [Range (0, 1)] public float waitTime;
    public AndroidPermission[] permissions;
    string[] finalPermissions;

    public bool checkObb = true;

    IEnumerator Start ()
    {
        yield return new WaitForSeconds (0.1f);

        if (!checkObb || !Application.platform.Equals (RuntimePlatform.Android))
        {
            Debug.Log ("Editor: Preloading scene" + "\n");
            SceneManager.LoadScene (1);
            yield break;
        }

        //Grant permissions
        finalPermissions = new string[permissions.Length];
        for (int i = 0; i < finalPermissions.Length; i++)
            finalPermissions[i] = GetPermission (permissions[i]);

        // Requests each permission in its own call, each with PrintPermission as the granted
        // callback.
        ObbManagerEvent.GrantAllPermissions += delegate
        {
            for (int i = 0; i < finalPermissions.Length; i++)
                AndroidPermissionsManager.RequestPermission (new[] { finalPermissions[i] }, new AndroidPermissionCallback (PrintPermission, null));
        };


        //Manage flow
        ObbManagerEvent.CheckObb += delegate
        {
            StartCoroutine (CheckOBBDownload ());
        };

        if (AndroidPermissionsManager.AreAllPermissionsGranted (finalPermissions))
            StartCoroutine (CheckOBBDownload ());
        else
            LoaderPanelEvent.ShowPermissionPanel (true);
    }

    IEnumerator CheckOBBDownload ()
    {
        //Check if obb exists, if not, download one
        string expansionFilePath = GooglePlayDownloader.GetExpansionFilePath ();

        // Without an expansion path the error is logged and scene 1 is never loaded.
        if (expansionFilePath == null)
        {
            Debug.LogError ("SD path not found." + "\n");
        }
        else
        {
            string mainPath = GooglePlayDownloader.GetMainOBBPath (expansionFilePath);

            if (mainPath == null)
            {
                GooglePlayDownloader.FetchOBB ();

                // Polls every 0.1 seconds, with no limit, until the main OBB path is found.
                do
                {
                    yield return new WaitForSeconds (0.1f);
                    mainPath = GooglePlayDownloader.GetMainOBBPath (expansionFilePath);
                } while (mainPath == null);

                //We obtain the OBB, but we need to install it
                WWW www = new WWW ("file://" + mainPath);

                yield return new WaitUntil (() => www.isDone);

                if (!string.IsNullOrEmpty (www.error))
                    Debug.LogError ("Installation error: " + www.error + "\n");
            }

            //Wait sometime ¯\_(ツ)_/¯
            yield return new WaitForSeconds (waitTime);
            SceneManager.LoadScene (1);
        }
    }

    void PrintPermission (string _permission)
    {
        Debug.Log (_permission + " granted" + "\n");
    }

    string GetPermission (AndroidPermission _permission)
    {
        // An enum member named X becomes "android.permission.X"; only CHECK_LICENSE takes the
        // "com.android.vending." prefix.
        return (_permission.Equals (AndroidPermission.CHECK_LICENSE) ? "com.android.vending." : "android.permission.") + _permission;
    }
}
