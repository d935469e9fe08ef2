/*
 * Holds the preview container and the card-back placeholder's canvas group and image.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDeckBuilderCardVisibility : MonoBehaviour
{
    public GameObject cardContainer;
    public CanvasGroup cardBackPlaceHolderCanvasGroup;
    public Image cardBackPlaceHolderImage;
}
