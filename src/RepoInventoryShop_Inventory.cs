/*
 * Holds the inventory's slot prefab, sold sprite and panel move positions.
 */
using UnityEngine;

public class RepoInventoryShop_Inventory : MonoBehaviour
{
    public GameObject emptySlotPrefab;
    public Sprite soldImage;
    /// <summary>
    /// ShowCardsWithMovement moves the panel here before rebuilding the cards, and back to
    /// startPosition afterwards.
    /// </summary>
    public RectTransform targetPosition;
    public RectTransform startPosition;
}
