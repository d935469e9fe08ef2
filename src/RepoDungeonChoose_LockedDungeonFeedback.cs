/*
 * Canvas group reference used to fade in the locked-dungeon message.
 */
using UnityEngine;

public class RepoDungeonChoose_LockedDungeonFeedback : MonoBehaviour
{
    public CanvasGroup canvasGroup;
}
