/*
 * Inspector references for the gameover screen; the surrender event rewrites the image and both
 * texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonGameGameover : MonoBehaviour
{
    public CanvasGroup mainCanvasGroup;
    public CanvasGroup canvasGroupLoss;
    public Button backToInnHitbox;
    public Image img;
    public Sprite surrenderSprite;
    public Text farewellText;
    public Text otherText;
}
