/*
 * Inspector references for the not-enough-quantity panel: its CanvasGroup and its confirm and
 * cancel buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDeckBuilderNotEnoughQuantity : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public Button confirmHitbox;
    public Button cancelHitbox;
    public Button cancelBackgroundHitbox;
}
