/*
 * Holds the image showing the toggle state and the button that flips it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonGameSkipAbility : MonoBehaviour
{
    public Image image;
    
    public Button button;
}
