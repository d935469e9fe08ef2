/*
 * Inspector reference to the shop page-arrow button that ManagerInventoryShop_Arrow wires up.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RepoInventoryShop_Arrow : MonoBehaviour
{
    public Button arrowButton;
}
