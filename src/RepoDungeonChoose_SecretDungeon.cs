/*
 * Holds the secret-dungeon button and an animator for that dungeon's card.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonChoose_SecretDungeon : MonoBehaviour
{
    //public references
    public Button button;
    public Animator animator;
}
