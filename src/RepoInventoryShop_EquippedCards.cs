/*
 * Holds inspector-set references for the four equipped-card slots: weapon, armor, amulet and ring.
 * Each slot has an image, a button, a canvas group and a cross button with its own canvas group.
 * An array of possible cross sprites is kept alongside.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Package.EventManager.Implementation;
using Package.CustomLibrary;

public class RepoInventoryShop_EquippedCards : MonoBehaviour
{
    [Serializable]
    public class EquippedCardSlot
    {
        public Image image;
        public Button button;
        public CanvasGroup canvasGroup;
        public CrossEquippedCardSlot crossGameObject;
    }

    [Serializable]
    public class CrossEquippedCardSlot
    {
        public Button button;
        public CanvasGroup canvasGroup;
    }

    #region Public Slot
    public EquippedCardSlot weapon;
    public EquippedCardSlot armor;
    public EquippedCardSlot amulet;
    public EquippedCardSlot ring;
    #endregion
    #region Public Cross Slot
    public Sprite[] possibleCrossImages;
    #endregion
}
