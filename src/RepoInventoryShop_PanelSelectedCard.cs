/*
 * Holds the Inspector references and the runtime state that ManagerInventoryShop_PanelSelectedCard
 * reads and changes; it declares no methods of its own.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RepoInventoryShop_PanelSelectedCard : MonoBehaviour
{
    public Links links;
    public Fields fields;


    [System.Serializable]
    public class Links
    {
        [Header("Canvas Group of the content")]
        public CanvasGroup      globalCanvasGroup;

        [Header("RectTransform of the background image")]
        public RectTransform    globalRectTransform;

        [Header("Image of the background")]
        public Image            globalImage;

        [Header("Bake the rarity colors")]
        public Colors           colors;

        [Header("Equip button area")]
        public GenericButton    equipButton;

        [Header("Sell button area")]
        public GenericButton    sellButton;

        [Header("Parent of the buttons of all the instances of SelectedSlot, closes when pressed")]
        public RectTransform    buttonsParent;

        /// <summary>
        /// Filled in Initialization from the children of buttonsParent, which is why it is hidden
        /// from the Inspector.
        /// </summary>
        [HideInInspector] public Button[] buttons;
    }

    /// <summary>
    /// One action area, equip or sell; its label shrinks away while its yes and no pair is shown.
    /// </summary>
    [System.Serializable]
    public class GenericButton
    {
        [Header("Background image")]
        public Image            image;

        [Header("Selection button")]
        public Button button;

        [Header("The text of side the selection button")]
        public RectTransform textRect;

        [Header("Option confirm")]
        public ConfirmButton yesButton;

        [Header("Option cancel")]
        public ConfirmButton noButton;
    }

    [System.Serializable]
    public class ConfirmButton
    {
        public CanvasGroup  canvasGroup;
        public RectTransform rectTransform;
        public Button button;
    }


    [System.Serializable]
    public class Fields
    {
        /// <summary>
        /// None means no slot is selected.
        /// </summary>
        public InventoryShop_Slot_Instance selectedSlot;
        /// <summary>
        /// Unity does not serialize Dictionary, so this stays unset until Initialization builds it
        /// from Colors.
        /// </summary>
        public Dictionary<RarityCard, Color> dictionaryRarityColor;
        /// <summary>
        /// True while the equip pair is open, and sellIconsAreActive works the same way;
        /// ShowTickAndCrossImages uses them to close the other pair.
        /// </summary>
        public bool equipIconsAreActive;
        public bool sellIconsAreActive;
    }

    [System.Serializable]
    public class Colors
    {
        public Color common;
        public Color rare;
        public Color epic;
        public Color legendary;
    }
}
