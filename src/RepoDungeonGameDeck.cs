/*
 * References read by the deck classes: the deck transform, the card parent and the enemy deck
 * image.
 */
using UnityEngine;

public class RepoDungeonGameDeck : MonoBehaviour
{
    public Transform deckTransform;
    public GameObject cardContainer;
}

public class RepoDungeonGameEnemyDeck : RepoDungeonGameDeck
{
    public UnityEngine.UI.Image image;
}
