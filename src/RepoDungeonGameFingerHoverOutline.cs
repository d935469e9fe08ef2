/*
 * Holds the two canvas groups that the finger hover outline manager fades.
 */
using UnityEngine;

public class RepoDungeonGameFingerHoverOutline : MonoBehaviour
{
    public CanvasGroup hoverOutlineCanvasGroup;
    public CanvasGroup dropZoneOutlineCanvasGroup;
}
