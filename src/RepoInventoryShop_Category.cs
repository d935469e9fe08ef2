using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the category toggle.
/// </summary>
public class RepoInventoryShop_Category : MonoBehaviour
{
    /// <summary>
    /// Category Toggle
    /// </summary>
    public Toggle categoryButton;
}
