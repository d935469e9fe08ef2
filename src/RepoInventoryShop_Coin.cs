using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the data for the coin animation and for the camera movement positions for the shop and inventory.
/// </summary>
public class RepoInventoryShop_Coin : MonoBehaviour
{
    /// <summary>
    /// Array with the coin´s Buttons
    /// </summary>
    public Button[] coinButton;

    /// <summary>
    /// Coin Button Animator
    /// </summary>
    public Animator coinAnimator;

    /// <summary>
    /// Movement target of the camera for the Inventory
    /// </summary>
    public Transform inventoryTarget;

    /// <summary>
    /// Movement target of the camera for the Shop
    /// </summary>
    public Transform shopTarget;
}
