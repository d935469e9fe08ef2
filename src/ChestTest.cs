/*
 * Holds an Inspector array of card prefabs; its Start method does nothing.
 */
using UnityEngine;

public class ChestTest : MonoBehaviour
{
    public GameObject[] cards;

    private void Start()
    {

    }
}
