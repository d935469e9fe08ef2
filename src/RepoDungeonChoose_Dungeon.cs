/*
 * Scene references for one dungeon icon: its click button and animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonChoose_Dungeon : MonoBehaviour
{
    public Button button;
    public Animator animator;
}
