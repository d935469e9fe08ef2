/*
 * Holds the class choice panel's canvas group and its three class buttons, used by
 * ManagerInn_Class.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoInn_Class : MonoBehaviour
{
    #region Public Variables

    public CanvasGroup classesCanvasGroup;
    public Button warriorButton, rogueButton, mageButton;

    #endregion

    #region Private Variables

    #endregion
}
