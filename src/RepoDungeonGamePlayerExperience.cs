/*
 * Holds scene references for the experience display: three fill bars, the level text, marker
 * transforms and the fade background.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonGamePlayerExperience : MonoBehaviour
{
    // Public Fields.
    public Image permanentExp;
    public Image dungeonExp;
    public Image surplusExp;
    public Text text;

    public RectTransform endOfDungeonExp;
    public RectTransform endOfPermanentExp;
    public RectTransform startingPos;
    public RectTransform endingPos;

    public CanvasGroup fadeBackground;
}
