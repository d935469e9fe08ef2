/*
 * Holds the image and button whose sprite ManagerDungeonGameMuteSound switches on each click.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonGameMuteSound : MonoBehaviour {

	public Image image;
	public Button button;
}
