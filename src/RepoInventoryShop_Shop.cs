/*
 * Holds the inspector references the shop manager uses: the escape buttons' parent, the reset
 * button, and each slot's rect, button, confirm panel, bought overlay and card parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoInventoryShop_Shop : MonoBehaviour
{
    public Transform escapeButtonsParent;
    public Button resetButton;
    public SlotShop[] slots;

    [System.Serializable]
    public class SlotShop
    {
        public RectTransform slot;
        public Button button;
        public ConfirmClassShop confirm;
        public CanvasGroup boughtCanvasGroup;
        public RectTransform cardParent;
    }

    [System.Serializable]
    public class ConfirmClassShop
    {
        public CanvasGroup canvasGroup;
        public Button button;
    }
}
