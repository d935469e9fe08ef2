/*
 * Holds the canvas group, counter text and animator that ManagerDungeonGameMarker drives.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonGameMarker : MonoBehaviour {
	
	public CanvasGroup canvasGroup;
	public Text text;
	public Animator animator;
}
