/*
 * Text element that shows one stat value in the inventory shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoInventoryShop_Stats : MonoBehaviour
{
    public Text textValue;
}
