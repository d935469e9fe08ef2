/*
 * Holds the continue panel's canvas group and button for ManagerInn_Continue.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoInn_Continue : MonoBehaviour
{
    #region Public Variables

    public CanvasGroup canvasGroup;
    public Button button;

    #endregion

    #region Private Variables

    #endregion
}
