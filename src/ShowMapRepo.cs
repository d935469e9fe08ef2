/*
 * Holds the room level text and the button that requests showing the map.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowMapRepo : MonoBehaviour
{ 
    public Text roomLevelText;
    
    public Button showHitbox;
}
