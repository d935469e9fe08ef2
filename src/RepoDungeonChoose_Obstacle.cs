/*
 * Canvas group reference whose alpha shows or hides one obstacle.
 */
using UnityEngine;

public class RepoDungeonChoose_Obstacle : MonoBehaviour
{
    public CanvasGroup canvasGroup;
}
