/*
 * Holds the text elements for the current room number and the dungeon length.
 */
using UnityEngine;
using UnityEngine.UI;


public class RepoDungeonGame_Room : MonoBehaviour
{ 
    public Text currentRoom;

    public Text dungeonLength;
}
