/*
 * Exposes a single CanvasGroup reference assigned in the Inspector.
 */
using UnityEngine;

public class RepoDungeonGamePossibleDropZoneOutline : MonoBehaviour
{
    public CanvasGroup canvasGroup;
}
