/*
 * Holds the scroll's click hitbox and the animator driven by ScrollState.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonGameScroll : MonoBehaviour
{ 
    public Button hitbox;
    public Animator animator;
}
