/*
 * Holds scene references for the sliding player panel and its click hitbox.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonGamePlayerPanel : MonoBehaviour
{
    // Public Fields.
    public GameObject closedPosition;

    public GameObject openedPosition;

    public GameObject PlayerPanel;

    public Button hitbox;
}
