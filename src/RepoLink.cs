/*
 * Exposes a link prefab's filler image, which SlotEditInitializer stores and re-skins.
 */
using UnityEngine;
using UnityEngine.UI;

public class RepoLink : MonoBehaviour
{
    public Image fillerImage;
}
