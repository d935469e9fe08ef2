using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the confirm panel's canvas group and its yes and no buttons.
/// </summary>
public class RepoInventoryShop_ConfirmReset : MonoBehaviour
{
    /// <summary>
    /// CanvasGroup for the all shop confirm elements
    /// </summary>
    public CanvasGroup globalCanvasGroup;

    /// <summary>
    /// Yes button of the shop confirmation
    /// </summary>
    public Button yesButton;

    /// <summary>
    /// No button of the shop confirmation
    /// </summary>
    public Button noButton;
}
