/*
 * Holds the card image, name, gold cost and completion fill image of the selected-dungeon panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonChoose_SelectedDungeon : MonoBehaviour
{
    //public references
    public Image backCard;
    public Text dungeonName;
    public Text goldRequest;
    public Image levelCompletion;

}
