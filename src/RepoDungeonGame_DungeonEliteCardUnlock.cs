/*
 * Holds UI references: a text, a canvas group, a parent transform and an image.
 */
using UnityEngine;
using UnityEngine.UI;
public class RepoDungeonGame_DungeonEliteCardUnlock : MonoBehaviour
{

    public Text parchmentText;
    public CanvasGroup globalCanvasGroup;
    public Transform parent;
    public Image dungeonImage;

}
