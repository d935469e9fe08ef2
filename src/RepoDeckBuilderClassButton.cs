/*
 * Holds the class-selection button and its image for the class button manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDeckBuilderClassButton : MonoBehaviour
{
    public Button button;
    public Image image;
}
