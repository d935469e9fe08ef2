/*
 * Level-exit references: the faded canvas group, the scaled panel and the two buttons wired by
 * ManagerDungeonGameLevelExit.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RepoDungeonGameLevelExit : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public GameObject panel;
    public Button goAheadHitbox;
    public Button exitButton;
}
