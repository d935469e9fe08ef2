using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of one primary-stat widget of the dungeon fight: the canvas group that
/// shows or hides it and the text of its value.
/// </summary>
public class RepoDungeonGamePrimaryStat : MonoBehaviour
{
    /// <summary>
    /// Faded in and out by the stat's visibility topic.
    /// </summary>
    public CanvasGroup canvasGroup;
    /// <summary>
    /// The stat's current value.
    /// </summary>
    public Text text;
}
