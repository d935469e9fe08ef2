/*
 * Holds the minus and plus buttons and the quantity label for the card quantity manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDeckBuilderCardQuantity : MonoBehaviour
{
    public Button minusButton;
    public Button plusButton;

    public Text quantityText;
}
