/*
 * Inspector reference to the button that ManagerDungeonGameGiveUp wires to the surrender flow.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonGameGiveUp : MonoBehaviour
{
    public Button button;
}
