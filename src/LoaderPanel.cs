/*
 * Shows or hides an Android permission panel when LoaderPanelEvent.ShowPermissionPanel fires. Its
 * next button asks ObbManagerEvent to request every permission, hides the panel, then after 0.1
 * seconds triggers the OBB check.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoaderPanel : MonoBehaviour
{
    public Button nextButton;
    public CanvasGroup globalCanvasGroup;

    private void Awake ()
    {
        // Off Android nothing is subscribed, so the panel never reacts and the button does
        // nothing.
        if (!Application.platform.Equals (RuntimePlatform.Android))
            return;

        LoaderPanelEvent.ShowPermissionPanel += _value =>
        {
            globalCanvasGroup.alpha = _value ? 1 : 0;
            globalCanvasGroup.interactable = _value;
            globalCanvasGroup.blocksRaycasts = _value;
            globalCanvasGroup.ignoreParentGroups = false;
        };

        nextButton.onClick.AddListener (() =>
        {
            StartCoroutine (GrantPermissionsAndCheckObb ());

        });
    }

    IEnumerator GrantPermissionsAndCheckObb ()
    {
        ObbManagerEvent.GrantAllPermissions ();
        LoaderPanelEvent.ShowPermissionPanel (false);

        yield return new WaitForSeconds (0.1f);
        ObbManagerEvent.CheckObb ();
    }
}
