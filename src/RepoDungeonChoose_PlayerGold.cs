/*
 * Holds the gold Text that the player-gold manager writes and animates.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonChoose_PlayerGold : MonoBehaviour
{
    //public references
    public Text goldText;
}
