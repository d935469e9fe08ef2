using Package.EventManager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Repository that informs the current page and last page.
/// </summary>
public class RepoInventoryShop_CurrentPage : MonoBehaviour
{
    /// <summary>
    /// UI Element for current page
    /// </summary>
    public Text currentPage;

    /// <summary>
    /// UI Element for last page
    /// </summary>
    public Text lastPage;
}
