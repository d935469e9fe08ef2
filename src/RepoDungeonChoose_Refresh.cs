/*
 * Holds the refresh button, the confirmation panel and its yes and no buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonChoose_Refresh : MonoBehaviour
{
    public Button refresh;
    public CanvasGroup canvasGroup;
    public Button yes;
    public Button no;
}
