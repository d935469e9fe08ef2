/*
 * Holds the material given to placed cards and the slot's front image.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoDungeonGameSlot : MonoBehaviour
{
    public Material mainCardMaterial;

    public Image frontImage;
}
