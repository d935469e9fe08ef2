/*
 * Scene references for the dungeon confirmation panel: its canvas group and both buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonChoose_ConfirmPanel : MonoBehaviour
{
    public CanvasGroup canvasGroupPanel;
    public Button yesButton;
    public Button noButton;
}
