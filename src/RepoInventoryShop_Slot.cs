/*
 * Inspector references for one inventory slot: its rect and button.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoInventoryShop_Slot : MonoBehaviour
{
    public RectTransform rectSlot;
    public Button buttonSlot;
}
