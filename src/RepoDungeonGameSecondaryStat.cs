/*
 * Holds the single text element showing the buff value and color.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonGameSecondaryStat : MonoBehaviour
{ 
    public Text text;
}
