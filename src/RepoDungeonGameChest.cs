/*
 * Holds the chest icon and count text that ManagerDungeonGameChest writes.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonGameChest : MonoBehaviour
{
    public Image image;
    public Text value;
}
