/*
 * Holds the Text that the gold manager counts and tints.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoInventoryShop_Gold : MonoBehaviour
{
    public Text goldText;
}
