/*
 * Inspector references for the dungeon choice tutorial, chiefly the first dungeon button.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonChoose_Tutorial : MonoBehaviour {
    public Button firstDungeonButton;
    public Transform buttonTransform;
}
