/*
 * The canvas group that ManagerDungeonGameLootShower fades to show or hide the loot window.
 */
using UnityEngine;

public class RepoDungeonGameLootShower : MonoBehaviour
{
    public CanvasGroup canvasGroup;
}
