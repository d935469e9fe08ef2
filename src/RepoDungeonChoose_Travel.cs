/*
 * Holds the button that starts the travel evaluation for the selected dungeon.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonChoose_Travel : MonoBehaviour
{
    //references
    public Button travelButton;
}
